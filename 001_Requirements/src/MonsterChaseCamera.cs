/*
 * Third-person chase camera behind the monster. Each frame, PositionCamera blends the camera's
 * heading toward the rotation the monster supplies. It eases height, distance (longer while
 * sliding) and downward look toward their targets, and places the camera behind the target on that
 * rotation. It then adds a roll that leans with the monster's turning rate. ResetCameraInstantly
 * runs the same step with a time of 1, which snaps every eased value to its target.
 */
using UnityEngine;

public class MonsterChaseCamera : CameraBehaviour
{
    public float distance = 6.0f;
    public float distanceSliding = 8.0f;
    public float height = 5.0f;
    public float lookDown = -2.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public MonsterController target;
    private Transform targetTransform;
    private float currentDistance;
    private float currentLookDown;
    private Transform thisTransform;
    private float currentLeanAmount;

    public override void Awake()
    {
        base.Awake();
        targetTransform = target.transform;
        thisTransform = transform;
    }

    private void LateUpdate()
    {
        if (!target)
        {
            return;
        }

        PositionCamera(Time.deltaTime);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Distance and look-down are seeded from the current placement so that enabling this
        // camera does not cause a jump.
        currentDistance = (targetTransform.position - thisTransform.position).magnitude;
        currentLookDown = (targetTransform.position - thisTransform.position).y;
    }

    private void PositionCamera(float deltaTime)
    {
        Vector3 targetForward = thisTransform.forward;
        targetForward.y = 0f;
        var targetRotation = target.GetCameraRotation();
        // Slerp clamps t to 1, so with rotationDamping 3, a step of 1/3 s or more takes the target
        // rotation outright.
        targetRotation = Quaternion.Slerp(
                Utils.QuaternionUtils.LookRotation(targetForward, Vector3.up, targetRotation),
                targetRotation,
                rotationDamping * deltaTime);
        float targetHeight = target.GetCameraHeight() + height;
        float currentHeight = Lerp(thisTransform.position.y, targetHeight, heightDamping * deltaTime);
        currentDistance = Lerp(currentDistance, GetTargetCameraDistance(), 2.0f * deltaTime);
        Vector3 targetCameraPosition = targetTransform.position;
        // The camera sits currentDistance units behind the target along the blended rotation's
        // forward, and its height is then replaced by the eased height.
        targetCameraPosition -= targetRotation * Vector3.forward * currentDistance;
        targetCameraPosition.y = currentHeight;
        thisTransform.position = targetCameraPosition;
        Vector3 lookAtPosition = targetTransform.position - targetCameraPosition;
        currentLookDown = Lerp(currentLookDown, lookDown, 2.0f * deltaTime);
        // The look vector's y is replaced by currentLookDown, so pitch comes from this offset
        // against the horizontal distance, not from the real height difference. For example, -2
        // over 6 units.
        lookAtPosition.y = currentLookDown;
        thisTransform.forward = lookAtPosition;
        // The lean is 5 times the target's yaw change per unit of path. LerpAngle eases toward it
        // and wraps correctly across 0 and 360.
        currentLeanAmount = Mathf.LerpAngle(currentLeanAmount, 5.0f * target.GetEularAngleDeltaPerPathLengthUnit().y, 1.5f * deltaTime);
        Vector3 localEulerAngles = thisTransform.localEulerAngles;
        localEulerAngles.z = currentLeanAmount;
        thisTransform.localEulerAngles = localEulerAngles;
    }

    private float GetTargetCameraDistance(){
        if (target.IsSliding()){
            return distanceSliding;
        }
        return distance;
    }

    public void ResetCameraInstantly()
    {
        PositionCamera(1.0f);
    }

    private float Lerp(float fromValue, float toValue, float t)
    {
        // The value snaps to the target once within 0.01, or when t is 1 or more. For example,
        // Lerp(5, 5.005, 0.1) returns 5.005.
        if (t >= 1.0f || Mathf.Abs(fromValue - toValue) <= 0.01f)
        {
            return toValue;
        }
        else
        {
            return Mathf.Lerp(fromValue, toValue, t);
        }
    }
}
