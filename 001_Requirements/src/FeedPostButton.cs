/*
 * Forwards clicks to the owning FeedPostMenu, which tries to post the feed.
 */
using UnityEngine;


public class FeedPostButton : MenuElement
{
	public FeedPostMenu feedPostMenu
	{
		get
		{
			return menuBase as FeedPostMenu;
		}
	}

	private void OnClick()
	{
		this.feedPostMenu.TryPostFeed();
	}
}
