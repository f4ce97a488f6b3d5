/*
 * Plays a reward reveal. It places a mystery box icon (or, without a box, uses the content
 * container's own animation) together with the reward's icon and name. It then activates itself,
 * plays the "open" clip if one exists, and deactivates itself when the animation stops.
 * Deactivation clears the animation reference and destroys the spawned icons; ChallengeMenu polls
 * for this deactivation.
 */
using UnityEngine;
using System.Collections;

public class ChallengeMysteryBoxOpen : MonoBehaviour
{
	public Transform mysteryBoxContainer;
	public Transform contentContainer;
	public UILabel nameLabel;

	Animation activeAnimation;

	public void ShowMysteryBox(MysteryBoxDescription mysteryBoxDescription, ChallengeRewardItem rewardItem)
	{
		if (mysteryBoxDescription != null)
		{
			GameObject mysteryBox = mysteryBoxDescription.CreateIcon();
			activeAnimation = mysteryBox.GetComponentInChildren<Animation>();
			Utils.GameObjectUtils.AttachGameObjectToParent(mysteryBox.transform, mysteryBoxContainer, true);
		}
		else
		{
			activeAnimation = contentContainer.animation;
		}

		if (rewardItem != null)
		{
			GameObject content = rewardItem.itemDescription.CreateIcon();
			if (content != null)
			{
				Utils.GameObjectUtils.AttachGameObjectToParent(content.transform, contentContainer, true);
			}

			string name = Utils.LocalizationUtils.Get(rewardItem.itemDescription.name);
			if (rewardItem.count > 1)
			{
				name = rewardItem.count + " x " + name;
			}
			nameLabel.text = name;
		}

		// With no reward item nothing is shown and the object turns off at once, so a waiting
		// caller continues immediately.
		if (rewardItem != null)
		{
			gameObject.SetActive(true);
			StartCoroutine(WaitForAnimationToFinish());
		}
		else
		{
			gameObject.SetActive(false);
		}

	}

	public void ShowRewardItem(ChallengeRewardItem rewardItem)
	{
		ShowMysteryBox(null, rewardItem);
	}

	private IEnumerator WaitForAnimationToFinish()
	{
		// Without an "open" clip, the loop waits on whatever the animation is already playing, and
		// it ends at once if nothing is playing.
		if (activeAnimation.GetClip("open") != null)
		{
			activeAnimation.Play("open");
		}

		while(true)
		{
			if (!activeAnimation.isPlaying)
				break;
			yield return null;
		}
		gameObject.SetActive(false);
	}

	private void RemoveIcon()
	{
		Utils.GameObjectUtils.DestroyAllChildren(mysteryBoxContainer);
		Utils.GameObjectUtils.DestroyAllChildren(contentContainer);
	}
	
	void OnDisable()
	{
		this.activeAnimation = null;
		RemoveIcon();
	}
}
