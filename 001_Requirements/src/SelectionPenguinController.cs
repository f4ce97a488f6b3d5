/*
 * Wraps one selection penguin. SetPenguinDescription instantiates the model under this transform
 * and caches its Animation, which the part, sound and animation methods then use, so it must be
 * called first.
 */
using UnityEngine;

public class SelectionPenguinController : MonoBehaviour
{
	public PenguinDescription penguinDescription;

	private GameObject penguinGameObject;
	private Animation penguinAnimation;

	public void SetPenguinDescription( PenguinDescription penguinDescription )
	{
		this.penguinDescription = penguinDescription;
			
		penguinGameObject = Utils.GameObjectUtils.InstantiateGameObject(penguinDescription.selectionPenguinName, transform);
		penguinAnimation = penguinGameObject.animation;
		RefreshPenguinParts();
	}
	public void RefreshPenguinParts()
	{
		// Reapplies the description's parts to the current model, for example after its items
		// change.
		penguinDescription.SetupPenguinParts(penguinGameObject, false);
	}
	
	public void SetPenguinPartsVisible(string[] partNames, bool visible)
	{
		PenguinParts.SetPartsVisible(penguinGameObject, partNames, visible);
	}
	
	public void PlaySound() {
		Utils.AudioUtils.PlaySound(penguinGameObject.audio, penguinGameObject.audio.clip);
	}
	
	public void PlayAnimation(string animationName) {
		// Play replaces the current clip, while PlayQueued below waits for it to finish.
		penguinAnimation.Play(animationName);
	}
	
	public void QueueAnimation(string animationName) {
		penguinAnimation.PlayQueued(animationName);
	}
}
