/*
 * Opening camera. On enable, it locks the monster's input and notes the time, then looks at the
 * monster every frame. After two seconds it enables the next camera, falling back to the
 * MonsterChaseCamera on the same object.
 */
using UnityEngine;

public class StartCinematicCam : CameraBehaviour {
    public MonsterController target;
    public MonoBehaviour nextCam;
    public float startTime;

    private Transform thisTransform;
    private Transform targetTransform;

    public override void Awake()
    {
        base.Awake();
        thisTransform = transform;
        targetTransform = target.transform;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        target.inputDisabled = true;
        startTime = Time.time;
    }

    private void OnDisable()
    {
        // Input returns when this camera is switched off, which happens when the next
        // CameraBehaviour is enabled.
        target.inputDisabled = false;
    }

    void LateUpdate() {
        Vector3 lookAtPosition = targetTransform.position - thisTransform.position;
        thisTransform.forward = lookAtPosition;
        if (Time.time - startTime >= 2.0f) {
            if (nextCam == null) {
                // Set next cam by default to monster chase camera
                nextCam = GetComponent<MonsterChaseCamera>();
            }
            nextCam.enabled = true;
            // nextCam is cleared so that the next time this camera runs, the default is looked up
            // again unless another camera is assigned.
            nextCam = null;
        }
    }
}
