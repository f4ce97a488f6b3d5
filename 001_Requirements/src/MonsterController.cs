/*
 * Runs the player penguin in an endless runner: each frame Update reads keyboard, touch, swipe and
 * tilt input, steers along the current track section, integrates jumping and gravity, and moves a
 * CharacterController, then picks animations and sliding effects. Restart loads tuning values,
 * chooses the penguin model, places it at the track start and stacks powerup, penguin-ability and
 * boost bonuses onto freshly reset multipliers. Death switches from controller movement to a
 * physics ragdoll; ResetPosition switches back. Active powerups are components on the same object,
 * found through activePowerups, and are started, refreshed or finished by pickups.
 */
using System;
using Powerups;
using UnityEngine;
using Utils;

public class MonsterController : MonoBehaviour {
    public float walkSpeed = 15f;
    public float maxWalkSpeed = 30f;
    public float walkSpeedIncreaseSpeed = 0.005f;
    
    /// <summary>
    /// Indexed by jump number within one airborne spell: entry 0 for the first jump, 1 for the
    /// second, and the last entry is reused for any further jumps.
    /// </summary>
    public float[] jumpHeights = new float[] {2.5f, 0.75f, 0.5f};
    public float jumpMultiply = 1.0f;
    public int jumpCount = 1;
    public float gravity = 25f;

    public float speedSmoothing = 4f;
    public float slidingSpeedMultiplyer = 1.2f;
    public float slidingMaxSpeed = 1f;

    /// <summary>
    /// Factor applied to the controller height and center height by StartSliding, e.g. height 2
    /// becomes 1 with 0.5.
    /// </summary>
    public float slidingSizeFactor = 0.5f;

    /// <summary>
    /// Frames without ground contact before the penguin counts as airborne; short gaps under this
    /// count do not trigger jump or fall animations or the landing effect.
    /// </summary>
    private int offGroundFrameCountTreshold = 12;

    public float isUpgradeBonus = 1.0f;

    public GameObject collisionSmoke;
    public GameObject doubleJumpEffect;
    public GameObject landEffect;
    public GameObject slidingParticle;
    public GameObject slidingSpeedEffect;

    public AudioClip jumpAudioClip;
    public AudioClip powerupAudioClip;

    // 적 충돌 처리 
    public bool invincible = false;
    /// <summary>
    /// Starts true so that the first ResetPosition runs the full disableRagdoll setup.
    /// </summary>
    private bool ragdollEnabled = true;

    public bool inputDisabled = false;

    public Transform cachedTransform;
    public Animation cachedAnimation;
    private CharacterController controller;
    private CollisionFlags collisionFlags;
    private float verticalSpeed;
    private float horizontalSpeed;
    private float moveSpeed;
    private Vector3 targetDirection;

    /// <summary>
    /// Refilled to jumpCount on every grounded frame; it is zero until the first ground contact, so
    /// no jump is possible before landing once.
    /// </summary>
    private int jumpsLeft;


    public float leanAngle = 0f; // special lean angle used by camera and powerups, must be set just prior to player movement

    private PowerupGenerator powerupGenerator;

    public PenguinDescription activePenguinDescription;

    private int offGroundFrameCount;

    private LocalPlayer currentUserProfile;

    public double scorebonusMultiply = 1.0;
    public double fishbonusMultiply = 1.0;

    private float _inputV;
    private float _inputH;

    /// <summary>
    /// Captured in Awake so StopSliding can undo StartSliding exactly.
    /// </summary>
    private float defaultCharacterControllerHeight;
    private Vector3 defaultCharacterControllerCenter;

    /// <summary>
    /// Base for UpdateWalkSpeed; it keeps the value walkSpeed had in Awake, and Restart does not
    /// change it.
    /// </summary>
    private float defaultWalkSpeed;

    public Transform penguinContent;
    public int isExtraLifePowerup = 0;
    public bool IsSlidingtrackIncrease = false;
    public int coinMultiplier = 1;

    private float prevVerticalInput;
    private float prevVerticalInputTime;

    public int Boostid = 0;

    public void Awake() {
        cachedTransform = transform;
        controller = GetComponent<CharacterController>();
        // Awake runs before Restart, so these are the inspector and prefab values.
        defaultWalkSpeed = walkSpeed;

        defaultCharacterControllerHeight = controller.height;
        defaultCharacterControllerCenter = controller.center;

        // Keeps fish pickups from scoring zero or negative coins.
        if (coinMultiplier < 1) {
            coinMultiplier = 1;
        }
    }

    public void Start() {
    }

    public void Restart() {
        if ( MainController.instance.isGuestLogin == false )
        {
            walkSpeed = DataManager.Inst.PlayerData.setup_data.walkSpeed;
            maxWalkSpeed = DataManager.Inst.PlayerData.setup_data.maxWalkSpeed;
            walkSpeedIncreaseSpeed = DataManager.Inst.PlayerData.setup_data.walkSpeedIncreaseSpeed;
            // A fresh copy, so in-place changes such as the boost scaling entry 0 affect only this
            // array and not the setup data.
            jumpHeights = new float[DataManager.Inst.PlayerData.setup_data.jump_height.Length];
            Array.Copy(DataManager.Inst.PlayerData.setup_data.jump_height, jumpHeights, jumpHeights.Length);
            FishPickupGenerator.TokenFrequency = DataManager.Inst.PlayerData.setup_data.token_frequency;

        }
        currentUserProfile = MainController.instance.localPlayer;
        powerupGenerator = new PowerupGenerator();
        PowerupGenerator.setIngamePowerupPickWeight(0, 0, true);
        // Bonuses are reset here before ApplyAbilityPenguin and ApplyAbilityBoost add onto them,
        // so they do not pile up across runs.
        scorebonusMultiply = 1.0;
        fishbonusMultiply = 1.0;
        jumpMultiply = 1.0f;
        isExtraLifePowerup = 0;
        IsSlidingtrackIncrease = false;
        isUpgradeBonus = 1.0f;
        if (currentUserProfile.lastSelectedPenguin != null) {
            SetPenguin(currentUserProfile.lastSelectedPenguin);
            
        } else {
            // Without a saved choice, the first shop penguin flagged as default is used.
            PenguinDescription[] penguinDescriptions = PenguinDatabase.GetAllPenguinDescriptionsInShop();
            PenguinDescription defaultPenguinDescription = null;
            for (int i = 0; i < penguinDescriptions.Length; i++) {
                PenguinDescription penguinDescription = penguinDescriptions[i];
                if (penguinDescription.isDefault) {
                    defaultPenguinDescription = penguinDescription;
                    break;
                }
            }
            SetPenguin(defaultPenguinDescription);
        }

        DirectionalPoint3 startPoint = MainGame.instance.currentTrackSection.startPoint;
        // Start two units ahead of the section start point along its facing direction.
        Vector3 startPosition = startPoint.position + startPoint.rotation * Vector3.forward * 2f;
        ResetPosition(startPosition);
        
        // Powerups, then penguin abilities, then boost: the boost runs last, so its additive
        // bonuses land on top of the ability ones.
        ApplyPreselectedPowerups();

      ApplyAbilityPenguin(activePenguinDescription);
      ApplyAbilityBoost();
    }

    public void ResetPosition(Vector3 startPosition) {
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
        // Returns from ragdoll to controller mode before the position is set, so the move is done
        // on the non-ragdoll body.
        disableRagdoll();
        // Passing false keeps permanent powerups across the restart.
        RemoveActivePowerups(false);
        
        DirectionalPoint3 startPoint = MainGame.instance.currentTrackSection.startPoint;
        cachedTransform.rotation = startPoint.rotation;

        cachedTransform.position = startPosition;
        verticalSpeed = 0f;
        
        // The run begins at the base speed; Update then eases moveSpeed toward the target speed.
        moveSpeed = defaultWalkSpeed;
        offGroundFrameCount = 0;
        invincible = false;
        inputDisabled = false;
    }

    private void ApplyPreselectedPowerups() {
        foreach (var powerupDescription in MainGame.preselectedPowerups) {
            // A powerup that cannot be applied directly is added as an active powerup component
            // instead; either way the use event is dispatched.
            if (!powerupDescription.TryToApplyPowerup(this)) {
                powerupDescription.CreateActivePowerup(this);
            }
            GameEvents.UsePowerupEvent.Dispatch(MainController.instance.gameEventDispatcher, powerupDescription);
        }
    }

    private void SetupRandomPenguin() {
        PenguinDescription penguinDescription =
                RandomUtils.PickRandomFromArray(PenguinDatabase.GetAllPenguinDescriptions());
        
        SetPenguin(penguinDescription);
    }

    public void SetPenguin(PenguinDescription penguinDescription) {
        // Rebuilds the model only when the description changes, so calling again with the same
        // penguin keeps the current model.
        if (activePenguinDescription != penguinDescription) {
            if (penguinContent != null) {
                Destroy(penguinContent.gameObject);
                penguinContent = null;
            }
            activePenguinDescription = penguinDescription;

            penguinContent = GameObjectUtils.InstantiateGameObject(activePenguinDescription.ingamePenguinName, cachedTransform).transform;

            // This id gets a raised model and a controller center shifted forward; every other
            // penguin uses the standard offsets.
            if(penguinDescription.id == 2091)
            {
                penguinContent.localPosition = new Vector3(0, 0.4f, 0);
                gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.8f, 0.2f);
            }
            else
            {
                gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.8f, 0);
                penguinContent.localPosition = Vector3.zero;
            }
            
            activePenguinDescription.SetupPenguinParts(penguinContent.gameObject, false);
            cachedAnimation = penguinContent.animation;

            // New models start with kinematic, collider-less bones so they do not fight the
            // CharacterController.
            DisableAllRigibodies();
        }
    }

    void Update() {
        if (MainGame.instance.gamePaused) {
            return;
        }

        if (!inputDisabled) {
            ProcessInputs();
        }

        // All movement is skipped while the ragdoll is on, leaving the body to physics.
        if (!ragdollEnabled) {
            UpdateWalkSpeed();
            
            Vector3 forwardDirection = CalculateForwardDirection().normalized;
            cachedTransform.forward = forwardDirection;
            targetDirection = forwardDirection;
            // Upward slope is removed from the direction of travel; vertical motion comes only
            // from verticalSpeed.
            if (targetDirection.y > 0) {
                targetDirection.y = 0;
            }

            if (inputV > 0f && CanJump()) {
                ApplyJump();
            }

            // Speed before and after gravity is averaged below, a trapezoid step: with gravity 25
            // and dt 0.02, a speed going from 5 to 4.5 moves up 4.75 × 0.02 = 0.095.
            float startVerticalSpeed = verticalSpeed;
            ApplyGravity();
            float endVerticalSpeed = verticalSpeed;
            
            // Steering adds up to 0.4 units sideways in local space per unit of forward direction,
            // so full input bends the path without reversing it.
            targetDirection += cachedTransform.TransformDirection(new Vector3(0.4f, 0f, 0f) * inputH);

            float currentTargetSpeed = CalculateTargetSpeed();

            // Eases toward the target: with smoothing 4 and dt 0.02, each frame closes 8% of the
            // gap.
            moveSpeed = Mathf.Lerp(moveSpeed, currentTargetSpeed, speedSmoothing * Time.deltaTime);

            Vector3 position = targetDirection * moveSpeed;

            position.y += (startVerticalSpeed + endVerticalSpeed) / 2f;
            position *= Time.deltaTime;
            // Read before Move, because the grounded branch below resets the counter that this
            // depends on.
            bool wasOffGroundLongEnough = IsOffGroundLongEnough();

            collisionFlags = controller.Move(position);

            if (IsGrounded()) {
                jumpsLeft = jumpCount;
                offGroundFrameCount = 0;
                prevVerticalInputTime = 0f;
                // The landing effect is only for real airborne spells, not for one-frame bumps.
                if (wasOffGroundLongEnough) {
                    OnLanded();
                }
            } else {
                offGroundFrameCount++;
            }

            // leanAngle is applied as the model's roll and then cleared, so a lean set once shows
            // for one frame and the next frame rolls back to 0; it must be set each frame to hold.
            Vector3 lrPosition = penguinContent.localEulerAngles;
            if (lrPosition.z != leanAngle) {
                lrPosition.z = leanAngle;
                penguinContent.localEulerAngles = lrPosition;
                leanAngle = 0f;
            }

            if (IsBelowWater()) {
                OnDrowning();
            }

            // Checked again because OnDrowning above may have turned the ragdoll on in this same
            // frame.
            if (!ragdollEnabled) {
                UpdateAnimations();
            }
        }
    }

    private void OnLanded() {
        GameObject effectGameObject = MainGame.instance.InstantiateEffectGameObject(landEffect);
        effectGameObject.transform.position = cachedTransform.position;
    }

    private void UpdateWalkSpeed() {
        // Speed grows linearly with distance and is capped: with base 15, rate 0.005 and cap 30,
        // it is 20 after 1000 units and reaches the cap at 3000.
        walkSpeed = MathUtils.Min2(defaultWalkSpeed + MainGame.instance.levelContext.distanceTravelled * walkSpeedIncreaseSpeed, maxWalkSpeed);
    }

    private void RemoveActivePowerups(bool includePermanent) {
        // Only enabled powerups are finished; permanent ones are kept unless includePermanent is
        // true.
        foreach (var activePowerup in activePowerups) {
            if (activePowerup.enabled) {
                if (includePermanent || !activePowerup.powerupDescription.IsPermanent()) { 
                    activePowerup.Finish();
                }
            }
        }
    }

    private Vector3 CalculateForwardDirection() {
        // Looks ahead along the track by one frame of travel at walk speed.
        Vector3 forward = MainGame.instance.currentTrackSection.GetForwardVectorAtPoint(cachedTransform.position, walkSpeed * Time.deltaTime);
        // While airborne the forward direction is kept level so slopes below do not tilt the jump.
        if (!IsGrounded()) {
            forward.y = 0f;
        }
        return forward;
    }

    private void UpdateAnimations() {
        // A spin plays to its end without being replaced by other animations.
        if (cachedAnimation.IsPlaying("spin") || cachedAnimation.IsPlaying("slidespin")) {

        } else if (IsSliding()) {
            // Diving is played once when sliding starts, with the slide loop queued behind it.
            if (!cachedAnimation.IsPlaying("dive") && !cachedAnimation.IsPlaying("slide")) {
                PlayAnimation("dive");
                cachedAnimation.PlayQueued("slide");
            }
        } else {
            if (!IsOffGroundLongEnough()) {
                // Leaving a slide plays the get-up animation, and the run animation starts only
                // after it ends.
                if (cachedAnimation.IsPlaying("slide")) {
                    PlayAnimation("getup");
                } else if (!cachedAnimation.IsPlaying("getup")) {
                    PlayAnimation("PenguinRun");
                }
            } else {
                // Rising versus falling uses the controller's real velocity, not verticalSpeed.
                if (controller.velocity.y > 0) {
                    PlayAnimation("jump");
                } else {
                    PlayAnimation("falling");
                }
            }
        }
        bool isSliding = IsSliding();

        // Snow particles show only while sliding on the ground; the speed effect shows for the
        // whole sliding section.
        bool desiredSlidingParticleEnabledState = isSliding && !IsOffGroundLongEnough();
        if (desiredSlidingParticleEnabledState != slidingParticle.activeSelf) {
            slidingParticle.SetActive(desiredSlidingParticleEnabledState);
        }

        if (slidingSpeedEffect.activeSelf != isSliding) {
            slidingSpeedEffect.SetActive(isSliding);
        }
    }

    public void PlayAnimation(string name) {
        // Prevents restarting an animation that is already playing.
        if (!cachedAnimation.IsPlaying(name)) {
            cachedAnimation.Play(name);
        }
    }
    
    private float CalculateTargetSpeed() {
        if (IsSliding()) {
            // Sliding speed is the boosted walk speed limited by slidingMaxSpeed; with the field
            // defaults, 15 × 1.2 = 18 is capped to 1.
            return Mathf.Min(walkSpeed * slidingSpeedMultiplyer, slidingMaxSpeed);
        } else {
            return walkSpeed;
        }
    }
    
    private void ApplyGravity() {
        // On the ground a single frame of gravity is applied instead of accumulating, keeping the
        // controller pressed down so CollidedBelow stays set without building fall speed.
        if (verticalSpeed <= 0f && IsGrounded()) {
            verticalSpeed = -gravity * Time.deltaTime;
        } else {
            verticalSpeed -= gravity * Time.deltaTime;
        }
    }
    
    private void ApplyJump() {
        if (IsSliding()) {
            StopSliding();
        }
        // Marks the penguin as airborne at once, so jump animations play immediately and the next
        // ground contact triggers OnLanded.
        offGroundFrameCount = offGroundFrameCountTreshold;
        // Height is read before jumpsLeft is decremented, so it picks the entry for this jump.
        verticalSpeed = CalculateJumpVerticalSpeed(GetJumpHeight());

        // Any jump after the first in the air shows the double-jump effect.
        if (jumpsLeft < jumpCount) {
            GameObject effectGameObject = MainGame.instance.InstantiateEffectGameObject(doubleJumpEffect);
            effectGameObject.transform.position = transform.position;
        }
        jumpsLeft--;

        if (jumpAudioClip != null) {
            AudioUtils.PlaySoundOneShot(audio, jumpAudioClip);
        }
        // Tells other components on this object that a jump happened; no receiver is required.
        SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
    }

    private float GetJumpHeight() {
        // Example: jumpCount 2 and jumpsLeft 2 gives index 0; the second jump has jumpsLeft 1 and
        // gives index 1.
        int index = jumpCount - jumpsLeft;
        if (index >= jumpHeights.Length) {
            return jumpHeights[jumpHeights.Length - 1] * jumpMultiply;
        } else {
            return jumpHeights[index] * jumpMultiply;
        }
    }

    private void StartSliding() {
        // Multiplies the current size, so calling twice without StopSliding shrinks twice;
        // StopSliding always restores the values from Awake.
        controller.height = controller.height * slidingSizeFactor;
        Vector3 center = controller.center;
        center.y = center.y * slidingSizeFactor;
        controller.center = center;
    }

    private void StopSliding() {
        controller.height = defaultCharacterControllerHeight;
        controller.center = defaultCharacterControllerCenter;
    }

    public bool IsSliding() {
        // Sliding is a property of the current track section, not of the controller's shape.
        return MainGame.instance.GetCurrentTrackSectionMode() == TrackSections.TrackSectionMode.Sliding;
    }

    private bool CanJump() {
        // No jumping on sliding sections, and only while jumps remain.
        return (!IsSliding() && jumpsLeft > 0);
    }

    private void ProcessInputs() {
        _inputV = GetVerticalInput();
        _inputH = GetHorizontalInput();
    }

    public bool HasInputLeft() {
        return inputH < 0f;
    }

    public bool HasInputRight() {
        return inputH > 0f;
    }

    public bool HasInputUp() {
        return inputV > 0f;
    }

    public bool HasInputDown() {
        return inputV < 0f;
    }

    public float inputV {
        get {
            return _inputV;
        }
    }

    public float inputH {
        get {
            return _inputH;
        }
    }

    public float GetVerticalInput() {
        float verticalInput = 0f;

        // After a positive vertical input, new input is ignored for 0.2 s; landing resets the
        // stored time to 0, so the wait applies only between jumps in the air.
        if (Time.time - prevVerticalInputTime >= 0.2f) {
            float rawVerticalInput = Input.GetAxisRaw("Vertical");
            // Keyboard input counts only on a press, when the previous raw value was zero, so
            // holding the key does not repeat jumps.
            if (prevVerticalInput == 0f) {
                verticalInput = rawVerticalInput;
            }
            prevVerticalInput = rawVerticalInput;

            for (int i = 0; i < Input.touchCount; i++) {
                if (InputUtils.IsTouchScreenTapped(i)) {
                    // Taps over the pause button do not jump.
                    if (IsCurrentTouchPositionValid(i)) {
                        verticalInput = 1;
                        break;
                    }
                }
            }

            float? angle = InputUtils.GetLastTouchMoveAngle();
            // Both upward and downward swipes give a jump; when there is no swipe the angle is
            // null and both comparisons are false.
            if (angle >= 20f && angle <= 160f) {
                verticalInput = 1f;
            } else if (angle >= 200f && angle <= 340f) {
                verticalInput = 1f;
            }

            if (verticalInput > 0f) {
                prevVerticalInputTime = Time.time;
            }
        }
        return verticalInput;
    }

    private bool IsCurrentTouchPositionValid(int touchIndex) {
        return !InputUtils.IsTouchOverGameObject(
            touchIndex,
            MainGame.instance.uiCamera,
            MainGame.instance.pauseButton
        );
    }

    public float GetHorizontalInput() {
        float input = Input.GetAxisRaw("Horizontal");
        // Device tilt on x, snapped to steps of 0.02 and tripled, is added to the axis; the sum is
        // clamped to the range -1 to 1.
        float accelerometerInput = MathUtils.SnapToValue(InputUtils.GetAcceleration().x, 0.02f) * 3f;
        input = MathUtils.Max2(MathUtils.Min2(input + accelerometerInput, 1f), -1f);
        return input;
    }

    public bool IsGrounded() {
        // Reflects the flags from the most recent controller Move.
        return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }

    public bool IsOffGroundLongEnough() {
        return offGroundFrameCount >= offGroundFrameCountTreshold;
    }
    
    private float CalculateJumpVerticalSpeed(float targetJumpHeight) {
        // Launch speed for a given height under constant gravity: height 2.5 with gravity 25 gives
        // the square root of 125, about 11.18.
        return Mathf.Sqrt(2 * targetJumpHeight * gravity);
    }

    public float GetCameraHeight() {
        return MainGame.instance.currentTrackSection.GetCameraHeightAtPoint(cachedTransform.position);
    }

    public Quaternion GetCameraRotation() {
        return MainGame.instance.currentTrackSection.GetCameraRotationAtPoint(cachedTransform.position);
    }

    public Vector3 GetEularAngleDeltaPerPathLengthUnit() {
        return MainGame.instance.currentTrackSection.GetEularAngleDeltaPerPathLengthUnit(cachedTransform.position);
    }

    public void OnPickup(FishPickup fishPickup) {
        // Coins count times coinMultiplier, which Awake keeps at 1 or more.
        MainGame.instance.fishCount += fishPickup.coins * coinMultiplier;

        GameEvents.CollectFishEvent.Dispatch(MainController.instance.gameEventDispatcher, fishPickup.gameObject, MainGame.instance.levelContext.distanceTravelled);
    }

    public void OnPowerupPickup(PowerupPickup powerupPickup) {
        if (!IsDead()) {
            // get the current powerup description
            PowerupDescription powerupDescription;
            // An id of zero means no fixed powerup; the generator picks one using the level
            // context.
            if (powerupPickup.powerupDescriptionId != 0) {
                powerupDescription = DescriptionDatabase.FindDescription(powerupPickup.powerupDescriptionId) as PowerupDescription;
            } else {
                powerupDescription = powerupGenerator.generateNextIngamePowerupDescription(MainGame.instance.levelContext);
            }

            // do not display animation and apply the powerup in case an instance of the same active powerup currently exists
            ActivePowerup existingActivePowerup = GetActivePowerup(powerupDescription);
            // Picking up a powerup that is already active only resets it, without a new animation.
            if (existingActivePowerup != null) {
                existingActivePowerup.Reset();
            } else {
                // Other non-permanent powerups end before the new one starts, so one of them runs
                // at a time.
                RemoveActivePowerups(false);
                ActivePowerup activePowerup = powerupDescription.CreateActivePowerup(this);
                PowerupAnimation powerupAnimation = MainController.instance.InstantiateGameObjectUnderRootScene("Powerup/PowerupAnimation").GetComponent<PowerupAnimation>();
                powerupAnimation.SetPowerupName(LocalizationUtils.Get(powerupDescription.name));
                powerupAnimation.SetLogoTexture(powerupDescription.iconName);
                activePowerup.powerupStartAnimation = powerupAnimation;
            }
            // play the collect sound
            if (powerupAudioClip != null) {
                AudioUtils.PlaySoundOneShot(audio, powerupAudioClip);
            }
            GameEvents.UsePowerupEvent.Dispatch(MainController.instance.gameEventDispatcher, powerupDescription);
        }
        
       
        // The saved-penguin score and event happen even when the player is dead and the powerup is
        // not applied.
        MainGame.instance.scorePenguinSaved++;

        GameEvents.SavePenguinEvent.Dispatch(MainController.instance.gameEventDispatcher);


    }

    public void SetLayer(int layer) {
        GameObjectUtils.SetLayerRecursively(cachedTransform, layer);
    }

    private void DisableAllRigibodies() {
        // Includes all rigidbodies in the model, so every bone is frozen and its collider is
        // turned off, even when it was already kinematic.
        Rigidbody[] rigidbodies = penguinContent.GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody rigidbody in rigidbodies) {
            if (!rigidbody.isKinematic) {
                rigidbody.velocity = Vector3.zero;// velocity not equal zero on kinematic object generates warning
                rigidbody.isKinematic = true;
                rigidbody.useGravity = false;
            }
            rigidbody.gameObject.collider.enabled = false;
        }

        // The root body is made kinematic too, but its collider is left unchanged.
        Rigidbody selfRigidbody = base.rigidbody;
        if (!selfRigidbody.isKinematic) {
            selfRigidbody.velocity = Vector3.zero;// velocity not equal zero on kinematic object generates warning
            selfRigidbody.isKinematic = true;
            selfRigidbody.useGravity = false;
        }
    }

    private void disableRagdoll() {
        if (ragdollEnabled) {
            SetLayer(MainGame.instance.playerLayer);
            ragdollEnabled = false;

            DisableAllRigibodies();

            // The bones' physics may have moved the model, so its local pose and offsets are
            // restored to match SetPenguin.
            penguinContent.localRotation = Quaternion.identity;
            if(activePenguinDescription.id == 2091)
            {
              penguinContent.localPosition = new Vector3(0, 0.4f, 0);
              gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.8f, 0.2f);
            }
            else
            {
              gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.8f, 0);
              penguinContent.localPosition = Vector3.zero;
            }
            CharacterController characterController = GetComponent<CharacterController>();
            characterController.enabled = true;
            // A zero move after re-enabling the controller refreshes its state before the next
            // frame's movement.
            characterController.Move(Vector3.zero);

            if (currentUserProfile != null && currentUserProfile.lastSelectedPenguin != null) {
                if (currentUserProfile.lastSelectedPenguin.id == 2090 ||
                    currentUserProfile.lastSelectedPenguin.id == 2092) {
                    // These two penguin ids run their run animation at 1.25 times speed; others
                    // use normal speed.
                    cachedAnimation["PenguinRun"].speed = 1.25f;
                } else {
                    cachedAnimation["PenguinRun"].speed = 1.0f;
                }
            }

            cachedAnimation.Play("PenguinRun");

            // Removes the joint and collision proxy added by enableRagdoll so a later death can
            // add fresh ones.
            FixedJoint fixedJoint = GetComponent<FixedJoint>();
            if (fixedJoint != null) {
                Destroy(fixedJoint);
            }

            OnCollisionEnterProxy collisionEnterProxy = penguinContent.GetComponentInChildren<OnCollisionEnterProxy>();
            if (collisionEnterProxy != null) {
                Destroy(collisionEnterProxy);
            }
        }
    }

    private void enableRagdoll() {
        if (!ragdollEnabled) {
            SetLayer(MainGame.instance.ragdollLayer);
            ragdollEnabled = true;

            // Effects and animation stop first so they do not play over the ragdoll.
            slidingParticle.SetActive(false);
            slidingSpeedEffect.SetActive(false);
            cachedAnimation.Stop();

            CharacterController characterController = GetComponent<CharacterController>();
            Rigidbody[] rigidbodies = penguinContent.GetComponentsInChildren<Rigidbody>();

            foreach (Rigidbody rigidbody in rigidbodies) {
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
                rigidbody.gameObject.collider.enabled = true;
                // Bones inherit the controller's current velocity, so the body carries its running
                // momentum into the fall.
                rigidbody.velocity = characterController.velocity;
            }

            Rigidbody selfRigidbody = GetComponent<Rigidbody>();
            selfRigidbody.isKinematic = false;
            selfRigidbody.useGravity = true;

            // The controller is disabled after its velocity has been read above.
            characterController.enabled = false;

            FixedJoint fixedJoint = gameObject.AddComponent<FixedJoint>();
            // The first rigidbody found in the model is pinned to the root through the joint, so
            // the root follows the ragdoll.
            Rigidbody hipRigidbody = penguinContent.GetComponentInChildren<Rigidbody>();
            fixedJoint.connectedBody = hipRigidbody;

            // Lets collisions of that bone reach this controller.
            OnCollisionEnterProxy collisionEnterProxy = hipRigidbody.gameObject.AddComponent<OnCollisionEnterProxy>();
            collisionEnterProxy.playerController = this;
        }
    }

    public void OnCollisionEnter(Collision collision) {
        if (ragdollEnabled) {
            // Smoke only for hard impacts of relative speed 2 or more, and at most once per 0.1 s
            // since the pool last lent an effect.
            if (collision.relativeVelocity.magnitude >= 2f && Time.time - MainGame.instance.GetEffectPool(collisionSmoke).lastBorrowTime >= 0.1f) {
                GameObject effectGameObject = MainGame.instance.InstantiateEffectGameObject(collisionSmoke);
                effectGameObject.transform.position = collision.contacts[0].point;
                effectGameObject.transform.particleSystem.Play();
            }
        }
    }
    private void OnImpactDeath() {
        OnDying();
        // Impact and explosion deaths send the camera the same message with true or false.
        Camera.main.SendMessage("OnDeath", true);
    }

    private void OnExplosionDeath() {
        OnDying();
        Camera.main.SendMessage("OnDeath", false);
    }

    private void OnDrowning() {
        OnDying();
        Camera.main.SendMessage("OnDrowning");
    }

    private void OnDying() {
        // Scale is reset before the ragdoll starts, so a scaled body does not go into physics.
        cachedTransform.localScale = Vector3.one;
        enableRagdoll();
        // Tutorial deaths go to a separate handler on the game.
        if (MainGame.instance.IsInTutorial()) {
            MainGame.instance.SendMessage("OnDyingInTutorial");
        } else {
            MainGame.instance.SendMessage("OnDying");
        }
        // Distance is snapped to steps of 100 before logging.
        AnalyticManager.AddEventParam("Distance", MathUtils.SnapToValue(MainGame.instance.levelContext.distanceTravelled, 100f).ToString());
        AnalyticManager.AddEventParam("TrackId", MainGame.instance.currentTrackSection.trackSectionDescription.id.ToString());
        AnalyticManager.LogEvent("Die");
    }

    public void OnControllerColliderHit(ControllerColliderHit collision) {
        // What is hit decides the outcome; the message name only tells it whether the player is
        // invincible.
        if (invincible) {
            collision.gameObject.SendMessage("OnInvinciblePlayerHit", collision, SendMessageOptions.DontRequireReceiver);
        } else {
            collision.gameObject.SendMessage("OnPlayerHit", collision, SendMessageOptions.DontRequireReceiver);
        }
    }

    public bool IsBelowWater() {
        return cachedTransform.position.y <= MainGame.instance.GetWaterY();
    }

    public bool IsDead() {
        // Dead and ragdoll mode are the same state in this class.
        return ragdollEnabled;
    }

    public bool HasActivePowerup<T>() where T : ActivePowerup {
        return GetActivePowerup<T>() != null;
    }

    /// <summary>
    /// Returns the first enabled powerup of type T, subclasses included; HasActivePowerupType below
    /// needs an exact type match.
    /// </summary>
    public T GetActivePowerup<T>() where T : ActivePowerup {
        foreach (var activePowerup in activePowerups) {
            if (activePowerup is T && activePowerup.enabled) {
                return activePowerup as T;
            }
        }
        return null;
    }

    public bool HasActivePowerupType(Type type) {
        foreach (var activePowerup in activePowerups) {
            if (activePowerup.GetType().Equals(type) && activePowerup.enabled) {
                return true;
            }
        }
        return false;
    }


    public ActivePowerup GetActivePowerup(PowerupDescription powerupDescription) {
        foreach (var activePowerup in activePowerups) {
            // Matches by description reference, and only enabled powerups.
            if (activePowerup.powerupDescription == powerupDescription && activePowerup.enabled) {
                return activePowerup;
            }
        }
        return null;
    }

    public ActivePowerup[] activePowerups {
        get {
            // Queries the components on every access, so each loop gets a new array.
            return GetComponents<ActivePowerup>();
        }
    }

    public Vector3 GetVelocity() {
        return controller.velocity;
    }

    public void OnPickupMaxPitch() {
        if (IsSliding()) {
            PlayAnimation("slidespin");
            cachedAnimation.PlayQueued("slide");
        } else {
            PlayAnimation("spin");
        }

        // A spin pickup adds 10 to both the score and the combo points.
        MainGame.instance.ingameScore += 10;
        MainGame.instance.ComboPoint += 10;
}

  void ApplyAbilityBoost()
  {
          Boostid = 0;
          // BoostInfo is a comma-separated list whose first field is the boost id; int.Parse
          // throws if that field is not an integer.
          if (DataManager.Inst.ConfigData.BoostInfo != string.Empty)
          {
              string[] list = DataManager.Inst.ConfigData.BoostInfo.Split(',');

              Boostid = int.Parse(list[0]);
              if (Boostid == 9012)          // Turbross  Boost
              {
                  // Multiplier bonuses are added, not multiplied, onto the values reset in Restart
                  // and the penguin ability bonus.
                  fishbonusMultiply += 0.3;
              }
              else if (Boostid == 9009)  // Alussa  Boost
              {
                  isExtraLifePowerup += 1;
              }
              else if (Boostid == 9007)  // Zoey  Boost
              {
                  scorebonusMultiply += 0.2f;
              } 

              else if (Boostid == 9001)  //  Kiko  Boost
              {
                 PowerupGenerator.setIngamePowerupPickWeight2Half(1001);
              }
              else if (Boostid == 9010)  //  Chaewon  Boost
              {
                 PowerupGenerator.setIngamePowerupPickWeight2Half(1100);
              }
              else if (Boostid == 9006)  //  Odin  Boost
              {
                 PowerupGenerator.setIngamePowerupPickWeight2Half(1012);
              }


              else if (Boostid == 9002)  // Percy   Boost
              {
                  // Scaling the growth rate changes how soon the cap is reached: 0.005 × 0.8 =
                  // 0.004, so going from 15 to 30 takes 3750 units instead of 3000.
                  walkSpeedIncreaseSpeed *= 0.8f;
              }
              else if (Boostid == 9003)  // Popy  Boost
              {
                  maxWalkSpeed *= 0.9f;
              }
              else if (Boostid == 9008)  // Ralle  Boost
              {
                  jumpCount += 1;
              }
              else if (Boostid == 9013)  // Bass  Boost
              {
                  IsSlidingtrackIncrease = true;
              }

              else if (Boostid == 9004)  // Krong  Boost
              {
                  walkSpeedIncreaseSpeed *= 1.2f;
              }
              else if ( Boostid == 9005)  // Degu  Boost
              {
                  isUpgradeBonus += 0.2f;
              } 
              else if (Boostid == 9011)  // Barni  Boost
              {
                  // Computed from the setup data value, not the current frequency, so it does not
                  // compound with earlier changes.
                  FishPickupGenerator.TokenFrequency = DataManager.Inst.PlayerData.setup_data.token_frequency * 2.5f;
              }
              else if (Boostid == 9014)  // Pengii  Boost
              {
                 // Only the first jump's height is raised; entry 0 of 2.5 becomes 3.125.
                 jumpHeights[0] *= 1.25f;    // 25%
              }               

              // Cleared after use so the boost applies to one run only; Boostid keeps the id that
              // was applied.
              DataManager.Inst.ConfigData.BoostInfo = string.Empty;
          }

          return;
  }


  void ApplyAbilityPenguin(PenguinDescription penguinDescription)
  {
        // Guests get no penguin ability bonuses.
        if ( MainController.instance.isGuestLogin )
            return;

        // A penguin Ability

      PenguinDatabase.PenguinType penguinOwned = (PenguinDatabase.PenguinType)penguinDescription.id;

      if (penguinOwned == PenguinDatabase.PenguinType.BeaverPenguin)
      {
          // Added onto 1.0 from Restart: 1.15 here, and a later score boost of 0.2 makes it 1.35.
          scorebonusMultiply += 0.15;

      }
      else if (penguinOwned == PenguinDatabase.PenguinType.BlackPenguin)
      {
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.MummyPenguin)
      {
          isExtraLifePowerup += 1;
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.NinjaPenguin)
      {
          fishbonusMultiply += 0.2;
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.PlatypusPenguin)
      {
          // Adjusts the pick weight of one powerup id after Restart's initial call to the same
          // generator method.
          PowerupGenerator.setIngamePowerupPickWeight(1012, 200, true);
      }

      else if (penguinOwned == PenguinDatabase.PenguinType.PurplePenguin)
      {
          walkSpeedIncreaseSpeed *= 0.75f;
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.RedPenguin)
      {
          PowerupGenerator.setIngamePowerupPickWeight(1001, 200, true);
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.RobottoPenguin)
      {
          jumpCount += 1;
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.YellowPenguin)
      {
          isUpgradeBonus += 0.2f;
      } 
      else if (penguinOwned == PenguinDatabase.PenguinType.Cat)  
      {
          isExtraLifePowerup += 1;
          fishbonusMultiply += 0.2;
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.Pororo) 
      {
          scorebonusMultiply += 0.3;
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.Poby)  
      {
          isUpgradeBonus += 0.3f;
          PowerupGenerator.setIngamePowerupPickWeight(1001, 200, true);
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.Crong) 
      {
          PowerupGenerator.setIngamePowerupPickWeight(1012, 200, true);
          walkSpeedIncreaseSpeed *= 0.7f;
      }

      else if (penguinOwned == PenguinDatabase.PenguinType.tiffany) 
      {
          scorebonusMultiply += 0.2;
          walkSpeedIncreaseSpeed *= 0.7f;
      }
      else if (penguinOwned == PenguinDatabase.PenguinType.tubby) 
      {
          // Adds to jumpCount, which Restart does not reset.
          jumpCount += 1;
          fishbonusMultiply += 0.25f;
      }
  }
}
