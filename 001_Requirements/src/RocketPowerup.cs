/*
 * Flies the player forward along the track for a set distance, then lands them on a new track
 * section. Restart records the start and target distances, disables the player controller so this
 * component drives movement, and switches camera, collision layer and rocket part; Finish undoes
 * each of these. Each frame, Move steers toward a point beyond the current section's end while
 * pulling height toward maxTargetHeight. The last 60 units slow the flight and lower it.
 */
using UnityEngine;
using Upgrades.Descriptions;

public class RocketPowerup : ActivePowerup {
    public Powerups.RocketPowerupDescription rocketPowerupDescription {
		get { return powerupDescription as Powerups.RocketPowerupDescription; }
	}
	public GameObject rocketParticlePrefab;

	UnityEngine.CharacterController controller;
	GameObject effect;
	Quaternion currentTargetRotation;
	public float maxTargetHeight = 25.0f;

	public float maxSpeed = 50.0f;

	//Variables
	float startDistance;
	/// <summary>
	/// Public so a rocket booster can extend a flight in progress; the end checks read it live.
	/// </summary>
	public float flyDistance;
	float speed;
	float leanAngle;

	public override void Awake ()
	{
		base.Awake ();
		controller = GetComponent<UnityEngine.CharacterController>();
	}

	public override void Restart ()
	{
		base.Restart ();
		speed = maxSpeed;
		startDistance = MainGame.instance.levelContext.distanceTravelled;
		flyDistance = GetFlyDistance();

		// Add camerabehaviour on MainGame; so that we can call different camera behaviour based on per situations
		// Such as, BouncinCameraBehaviour, SwimingCameraBehaviour, ...
		MainGame.instance.SetCameraBehaviour<RocketCamera>();
		// Disabled so only Move drives the CharacterController while flying; Finish re-enables it.
		playerController.enabled = false;
		playerController.SetLayer(MainGame.instance.noCollisionLayer);
		playerController.PlayAnimation("rocket");

		PenguinParts.ShowPart(playerController.gameObject, rocketPowerupDescription.rocketPartName);
		currentTargetRotation = CalculateTargetRotation(maxTargetHeight);
		if (rocketParticlePrefab != null) {
			effect = Utils.GameObjectUtils.InstantiateGameObject(rocketParticlePrefab, transform);
		}
	}

	public override void Finish ()
	{
		base.Finish ();
		MainGame.instance.SetCameraBehaviour<MonsterChaseCamera>();
		playerController.enabled = true;
		playerController.SetLayer(MainGame.instance.playerLayer);
		PenguinParts.HidePart(playerController.gameObject, rocketPowerupDescription.rocketPartName);
		if (effect != null) {
			Destroy(effect);
		}
	}

	/// <summary>
	/// An upgrade's distance replaces the default rather than adding to it, and is scaled by
	/// isUpgradeBonus.
	/// </summary>
	float GetFlyDistance ()
	{
		float distance = rocketPowerupDescription.defaultDistance;
		if (upgrade != null) {
			DistanceUpgradeComponent component = upgrade.GetLatestAppearingUpgradeComponent<DistanceUpgradeComponent>();
			if (component != null) {
				distance = component.distance * MainGame.instance.playerController.isUpgradeBonus;
			}
		}

		return distance;
	}

	protected override void UpdateNormal ()
	{
		Move (maxTargetHeight);
	}

	void Move (float targetHeight)
	{
		Vector3 direction = MainGame.instance.currentTrackSection.GetForwardVectorAtPoint(transform.position, 1.0f).normalized;
		// The vertical part pulls toward maxTargetHeight: it is 1 at height 0, 0 at height 25, and
		// turns downward above 25.
		direction.y = (maxTargetHeight - transform.position.y) / maxTargetHeight;
		transform.forward = direction;

		Quaternion targetRotation = CalculateTargetRotation (targetHeight);
		// Eases the heading toward the target at a rate of 4 per second to avoid sudden turns.
		currentTargetRotation = Quaternion.Lerp (currentTargetRotation, targetRotation, 4.0f * Time.deltaTime);

		Vector3 move = currentTargetRotation * Vector3.forward * speed * Time.deltaTime;
		controller.Move (move);

		//Rotation
		float newLeanAngle = -20 * playerController.GetEularAngleDeltaPerPathLengthUnit().y;
		leanAngle = Mathf.Lerp(leanAngle, newLeanAngle, 4 * Time.deltaTime);
		Vector3 penguinEulerAngles = playerController.penguinContent.localEulerAngles;
		if (penguinEulerAngles.z != leanAngle) {
			penguinEulerAngles.z = leanAngle;
			playerController.penguinContent.localEulerAngles = penguinEulerAngles;
		}
	}

	Quaternion CalculateTargetRotation (float targetHeight)
	{
		DirectionalPoint3 endPoint = MainGame.instance.currentTrackSection.endPoint;
		// Aims 50 units past the section's end point. Height is dropped before normalising, so
		// only the vertical term set next decides the climb.
		Vector3 targetDirection = (endPoint.position + endPoint.rotation * Vector3.forward * 50 - transform.position);
		targetDirection.y = 0f;
		targetDirection = targetDirection.normalized;
		targetDirection.y = (targetHeight - transform.position.y) / maxTargetHeight;
		return Utils.QuaternionUtils.LookRotation (targetDirection, Vector3.up, transform.rotation);
	}

	protected override bool IsTimeToStartEnding()
	{
		// With a flyDistance of 200, the ending phase starts once 140 units are covered.
		return flyDistance - GetDistanceTravelled () <= 60;
	}

	protected override bool IsTimeToEnd()
	{
		return GetDistanceTravelled () >= flyDistance;
	}

	public override void StartEnding ()
	{
		base.StartEnding ();
		if (effect != null) {
			Destroy(effect);
		}
	}

	protected override void UpdateEnding ()
	{
		if (IsTimeToEnd ()) {
			MainGame.instance.FadeFromBlack();
			MainGame.instance.ReplaceCurrentTrackSectionWithLandingTrackSection();
			MainGame.instance.ResetPlayerPositionMidGameAtCurrentTrack (new Vector3 (0, 15, 0));
		} else {
			// Speed eases from maxSpeed toward walkSpeed and the target height drops to 15, which
			// is 0.6 of 25, before landing.
			speed = Mathf.Lerp (speed, playerController.walkSpeed, Time.deltaTime);		
			Move (maxTargetHeight * 0.6f);
		}
	}

	float GetDistanceTravelled ()
	{
		return MainGame.instance.levelContext.distanceTravelled - startDistance;
	}

	public float GetEndDistance()
	{
		return startDistance + flyDistance;
	}
}
