/*
 * Displays one weekly challenge reward slot: its localized name, prefixed with the count when
 * above one, a newly created icon, and the completed background once claimed. Each Refresh
 * destroys the previous icon first, so icons do not pile up.
 */
using UnityEngine;

public class ChallengeRewardEntry : MonoBehaviour 
{
	public UILabel nameLabel;
	public Transform iconContainer;
	public UISprite bgSprite;
	public string completedSpriteName = "challengeypanelComplete";

	private ChallengeRewardItem rewardItem;
	private bool claimed;

	public void SetChallengeRewardItem(ChallengeRewardItem rewardItem, bool claimed)
	{
		this.rewardItem = rewardItem;
		this.claimed = claimed;

		Refresh();
	}

	public void SetClaimed()
	{
		this.claimed = true;

		Refresh();
	}

	public void Refresh()
	{
		RemoveIcon();

		string name = Utils.LocalizationUtils.Get(rewardItem.itemDescription.name);
		if (rewardItem.count > 1)
		{
			name = rewardItem.count + " x " + name;
		}
		nameLabel.text = name;

		GameObject icon = rewardItem.itemDescription.CreateIcon();
		if (icon != null)
		{
			Utils.GameObjectUtils.AttachGameObjectToParent(icon.transform, iconContainer, true);
		}

		if (claimed)
		{
			// The background is only ever switched to the completed sprite, never back, so an
			// entry reused for an unclaimed reward keeps it.
			bgSprite.spriteName = completedSpriteName;
		}
	}

	private void RemoveIcon()
	{
		Utils.GameObjectUtils.DestroyAllChildren(iconContainer);
	}

	void OnDisable()
	{
		RemoveIcon();
	}
}
