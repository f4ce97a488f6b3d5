/*
 * Follow camera for rocket flight. The camera's yaw eases toward the target's yaw, and the camera
 * is placed distance units behind and height units above the target on that yaw. It pitches toward
 * a look vector whose vertical part is fixed at lookDown.
 */
using UnityEngine;

public class RocketCamera : CameraBehaviour {
    public float distance = 6.0f;
    public float height = 5.0f;
    public float lookDown = -4.0f;
    public float lookDownDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public MonsterController target;
    private Transform targetTransform;
    private Transform thisTransform;

    public override void Awake()
    {
        base.Awake();
        thisTransform = transform;
        targetTransform = target.transform;
    }

    void LateUpdate () {
        if (!target) {
            return;
        }

        PositionCamera(Time.deltaTime);
    }

    private void PositionCamera(float deltaTime) {
        float targetYaw = targetTransform.eulerAngles.y;
        float yaw = thisTransform.eulerAngles.y;
        yaw = Mathf.LerpAngle(yaw, targetYaw, rotationDamping * deltaTime);
        Quaternion rotation = Quaternion.Euler(0, yaw, 0);
        Vector3 temp = -(rotation * Vector3.forward * distance);
        temp.y = height;
        thisTransform.position = targetTransform.position + temp;
        Vector3 lookAtPosition = targetTransform.position - thisTransform.position;
        lookAtPosition.y = lookDown;
        // The rotation eases toward the look direction with t equal to frame time, about 1/60 of
        // the way per frame at 60 fps.
        rotation = Quaternion.Lerp(thisTransform.rotation,
                Utils.QuaternionUtils.LookRotation(lookAtPosition, Vector3.up, thisTransform.rotation),
                deltaTime);
        temp = rotation.eulerAngles;
        // Yaw is overwritten with the smoothed value so that only pitch and roll come from this
        // easing, keeping the heading in step with the position.
        temp.y = yaw;
        rotation.eulerAngles = temp;
        thisTransform.rotation = rotation;
    }
}
