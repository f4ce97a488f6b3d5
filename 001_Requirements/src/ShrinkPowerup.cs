/*
 * Shrinks the player to half size with a stronger jump for the length of the powerup, then
 * restores both.
 */
using UnityEngine;

public class ShrinkPowerup : ActivePowerup {
	Vector3 defaultScale;
	public float scaleUpDuration = 1.5f;

	public override void Restart ()
	{
		base.Restart ();
		// The scale captured here is the one Finish restores.
		defaultScale = playerController.transform.localScale;
		// The jump is 1.2 times normal until Finish sets it back to 1.
		MainGame.instance.playerController.jumpMultiply = 1.2f;
		Vector3 targetScale = defaultScale * 0.5f;
    			iTween.ScaleTo(playerController.gameObject, iTween.Hash("x", targetScale.x, "y", targetScale.y, "z", targetScale.z, "time", scaleUpDuration, "easetype", iTween.EaseType.easeOutElastic));
		playerController.PlayAnimation ("spin");
	}

	public override void StartEnding ()
	{
		base.StartEnding ();
		iTween.Stop(Camera.main.gameObject);
	}   
    
	public override void Finish ()
	{
		base.Finish ();
		MainGame.instance.playerController.jumpMultiply = 1.0f;
		// Stops any unfinished shrink tween first so it cannot fight the restore tween.
		iTween.Stop(playerController.gameObject);
		iTween.ScaleTo(playerController.gameObject, iTween.Hash("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z, "time", endingDuration, "easetype", iTween.EaseType.linear));
		playerController.PlayAnimation ("spin");
	}   
}
