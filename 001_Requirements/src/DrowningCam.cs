/*
 * Camera for drowning. When enabled, it fixes its look-at point at the target's current position
 * and from then on only turns toward that point, never moving. OnDrowning switches it on, which
 * through CameraBehaviour disables the other cameras.
 */
using UnityEngine;

public class DrowningCam : CameraBehaviour {
    public float rotationDamping = 4f;

    public MonsterController target;
    private Transform targetTransform;
    private Vector3 targetPosition;

    public override void Awake()
    {
        base.Awake();
        targetTransform = target.transform;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The point is captured once here and not updated in LateUpdate.
        targetPosition = targetTransform.position;
    }

    private void LateUpdate() {
        if (!target) {
            return;
        }
        var targetRotation = Utils.QuaternionUtils.LookRotation(targetPosition - transform.position, Vector3.up, transform.rotation);
        Quaternion cameraRotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationDamping * Time.deltaTime);
        transform.rotation = cameraRotation;
    }

    public void OnDrowning() {
        enabled = true;
    }
}
