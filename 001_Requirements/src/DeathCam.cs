/*
 * Camera used after the monster dies. When enabled with bullet time, it slows game time to 0.2 for
 * two real seconds and swings to a fixed offset of distance and height from the target. Otherwise,
 * and after the slowdown, it keeps the camera within a band of distances from an aim point above
 * the target. Movement and rotation are damped with unscaled time, and disabling the camera always
 * restores normal time.
 */
using UnityEngine;

public class DeathCam : CameraBehaviour {
    public float distance = 2.5f;
    public float height = 2f;
    public float maxDistanceFromTarget = 10.0f;
    public float minDistanceFromTarget = 6.0f;
    public float positionDamping = 4f;
    public float rotationDamping = 4f;
    public float cameraAimHeight = 2.0f;

    public MonsterController target;
    private Transform targetTransform;
    private float slowDownTimer;
    private Vector3 targetPosition;
    private bool bulletTime;

    public override void Awake()
    {
        base.Awake();
        // target must be assigned before Awake, because its transform is cached here.
        targetTransform = target.transform;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        targetPosition = targetTransform.position;
        // Bullet time is applied on enable, using the flag that OnDeath stores before enabling
        // this camera.
        if (bulletTime) {
            StartSlowDown();
        }
    }

    private void OnDisable()
    {
        // Time scale 1 is restored whenever this camera is switched off, including in the middle
        // of a slowdown.
        EndSlowDown();
    }

    void LateUpdate () {
        if (!target || MainGame.instance.gamePaused) {
            return;
        }

        float waterY = MainGame.instance.GetWaterY();
        // Below the water line, the aim point keeps its last x and z and sits on the surface, so
        // the camera stops following the target down.
        if (targetTransform.position.y >= waterY) {
            targetPosition = targetTransform.position;
        } else {
            targetPosition.y = waterY;
        }
        Vector3 targetCameraPosition = transform.position;
        // Dividing by timeScale turns scaled frame time back into real time. At scale 0.2, a
        // scaled 0.004 s becomes 0.02 s, so damping and the two-second timer run at real speed.
        float deltaTime = Time.deltaTime / Time.timeScale;
        float damping = positionDamping;
        if (slowDownTimer > 0.0f) {
            targetCameraPosition = GetTargetCameraPosition(targetPosition, distance, targetPosition.y + height);
            slowDownTimer -= deltaTime;
            if (slowDownTimer <= 0.0f) {
                EndSlowDown();
            }
        } else {
            // targetPosition.y is reset earlier in each frame, so this raise does not add up over
            // frames.
            targetPosition.y += cameraAimHeight;
            float xzSqrdistanceFromTarget = (targetPosition - transform.position).sqrMagnitude;
            // The camera moves only when its squared distance to the aim point leaves the range
            // from min squared to max squared. Example: with min 6 and max 10, a distance of 12
            // moves the camera to 10 along the horizontal direction from the target, keeping its
            // own height. Inside the range, only rotation changes.
            if (xzSqrdistanceFromTarget > maxDistanceFromTarget * maxDistanceFromTarget ||
                    xzSqrdistanceFromTarget < minDistanceFromTarget * minDistanceFromTarget) {
                targetCameraPosition = GetTargetCameraPosition(targetPosition,
                        Utils.MathUtils.Clamp(Mathf.Sqrt(xzSqrdistanceFromTarget), minDistanceFromTarget, maxDistanceFromTarget), transform.position.y);
            }
            // Outside the slowdown, the follow is half as fast, 2 instead of the default 4.
            damping = damping / 2.0f;
        }

        Vector3 position = Vector3.Lerp(transform.position, targetCameraPosition, damping * deltaTime);
        transform.position = position;
        var targetRotation = Utils.QuaternionUtils.LookRotation(targetPosition - transform.position, Vector3.up,
                transform.rotation);
        Quaternion cameraRotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationDamping * deltaTime);
        transform.rotation = cameraRotation;
    }

    private Vector3 GetTargetCameraPosition(Vector3 targetPosition, float xzDistanceFromTarget, float targetCameraY) {
        Vector3 directionToCamera = transform.position - targetPosition;
        // The direction is flattened so the distance is measured horizontally and the height is
        // set separately.
        directionToCamera.y = 0.0f;
        Vector3 targetCameraPosition = directionToCamera.normalized * xzDistanceFromTarget + targetPosition;
        targetCameraPosition.y = targetCameraY;
        return targetCameraPosition;
    }

    public void OnDeath(bool bulletTime) {
        this.bulletTime = bulletTime;
        // Any iTween on the camera object is stopped before this behaviour takes over its
        // movement.
        iTween.Stop(gameObject);
        enabled = true;
    }

    private void StartSlowDown() {
        SetTimeScale(0.2f);
        slowDownTimer = 2.0f;
    }

    private void EndSlowDown() {
        SetTimeScale(1.0f);
        slowDownTimer = 0.0f;
    }

    private void SetTimeScale(float timeScale) {
        Time.timeScale = timeScale;
        // fixedDeltaTime scales with timeScale so physics still steps as often in real time. At
        // 0.2, the step is a fifth of the default.
        Time.fixedDeltaTime = MainController.instance.defaultFixedDeltaTime * timeScale;
    }
}
