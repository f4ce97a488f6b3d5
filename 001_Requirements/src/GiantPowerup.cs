/*
 * Turns the player into a large, invincible penguin for the powerup's duration. Restart saves the
 * current scale, penguin and chase camera settings, swaps in the Penzilla description, scales the
 * player up by 2.5 and raises the camera. The Starting state lasts scaleUpDuration seconds.
 * StartEnding tweens the scale back over endingDuration and restores the camera. Finish clears
 * invincibility, snaps scale and penguin back to the saved values and restores the camera again.
 */
using UnityEngine;

public class GiantPowerup : ActivePowerup
{
    public AudioClip growAudioClip;
    public AudioClip stompAudioClip;

    public float scaleUpDuration = 1.5f;
    public float chaseCamHeight = 7f;
    public float chaseCamDistance = 8f;
    
    /// <summary>
    /// Values captured in Restart are the only source for restoring, so Restart must run before
    /// StartEnding or Finish.
    /// </summary>
    Vector3 defaultScale;
    PenguinDescription defaultPenguinDescription;
    Shader defaultShader;
    float defaultChaseCamHeight;
    float defaultChaseCamDistance;
    
    MonsterChaseCamera chaseCam;
    PenguinDescription targetPenguinDescription;

    public GiantPowerup()
        : base()
    {

    }

    public override void Restart()
    {
        base.Restart();

        defaultScale = playerController.transform.localScale;
        defaultPenguinDescription = playerController.activePenguinDescription;        
        targetPenguinDescription = PenguinDatabase.FindPenguinDescription<PenzillaDescription>();

        playerController.invincible = true;
        playerController.SetPenguin(targetPenguinDescription);

		// The target is 2.5 times the current scale; for example (1,1,1) grows to (2.5,2.5,2.5).
		Vector3 scaleTo = playerController.transform.localScale * 2.5f;

        iTween.ScaleTo(playerController.gameObject, iTween.Hash(
            "x", scaleTo.x,
            "y", scaleTo.y,
            "z", scaleTo.z,
            "time", scaleUpDuration,
            "easetype", iTween.EaseType.easeOutElastic));

        if (growAudioClip != null)
            Utils.AudioUtils.PlaySoundOneShot(audio, growAudioClip);

        // Expects the main camera to carry a MonsterChaseCamera. The defaults are saved before
        // being overridden so StartEnding and Finish can put them back.
        chaseCam = Camera.main.GetComponent<MonsterChaseCamera>();
        defaultChaseCamHeight = chaseCam.height;
        defaultChaseCamDistance = chaseCam.distance;
        chaseCam.height = chaseCamHeight;
        chaseCam.distance = chaseCamDistance;

        playerController.PlayAnimation("spin");
    }
        
    /// <summary>
    /// Stays in Starting until the scale-up time has passed. With 1.5 seconds, Normal begins on the
    /// first frame at least 1.5 seconds after Restart.
    /// </summary>
    protected override void UpdateStarting()
    {
        var elapsed = Time.time - startTime;

        if (elapsed >= scaleUpDuration)
        {
            RestoreShader();
            state = State.Normal;            
        }
    }

    protected override void UpdateNormal()
    {
        if(playerController.IsGrounded())
        {            
        }
        else
        {
            // While the player is airborne, stops any tween running on the main camera.
            iTween.Stop(Camera.main.gameObject);
        }
    }

    public override void StartEnding()
    {
        base.StartEnding();

        iTween.Stop(Camera.main.gameObject);

        // Shrinks over endingDuration. This matches the length of the Ending phase, because
        // IsTimeToStartEnding fires endingDuration seconds before the end.
        iTween.ScaleTo(playerController.gameObject, iTween.Hash(
            "x", defaultScale.x,
            "y", defaultScale.y,
            "z", defaultScale.z,
            "time", endingDuration,
            "easetype", iTween.EaseType.linear));

        chaseCam.height = defaultChaseCamHeight;
        chaseCam.distance = defaultChaseCamDistance;        
    }
               
    void RestoreShader()
    {
    }

    public override void Finish()
    {
        base.Finish();

        playerController.invincible = false;

        RestoreShader();

        // Stops the shrink tween first so it cannot overwrite the restored scale afterward.
        iTween.Stop(playerController.gameObject);
        playerController.transform.localScale = defaultScale;

        playerController.SetPenguin(defaultPenguinDescription);

        chaseCam.height = defaultChaseCamHeight;
        chaseCam.distance = defaultChaseCamDistance;
    }    

	/// <summary>
	/// Rewards fish from the latest obstacle-destroying upgrade component, if one exists.
	/// </summary>
	private void OnImpactDestroy()
	{
		var getFishFromDestroyingObstableUpgradeComponent = upgrade.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.GetFishFromDestroyingObstableUpgradeComponent>();

        if (getFishFromDestroyingObstableUpgradeComponent != null)
		{
            MainGame.instance.RewardCoinsWithFlycons(getFishFromDestroyingObstableUpgradeComponent.fishReward);
		}
	}
}
