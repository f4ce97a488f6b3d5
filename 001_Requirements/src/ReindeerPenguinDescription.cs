/// <summary>
/// Penguin whose id is passed in, with display name, prefabs and icon. It costs 150000 with
/// PaymentType left at None, and its feed keys end 2011.
/// </summary>
public class ReindeerPenguinDescription : PenguinDescription
{
	public ReindeerPenguinDescription (int id) : base (id)
	{
		_name = "Rudolph";
		selectionPenguinName = "CharacterSelection/penguin_reindeer";
		ingamePenguinName = "CharacterIngame/penguin_reindeer";
		iconName = "superpenguin_fb_feed_11";
		SetPurchasableCost (150000);
		unlockFeedMessage = "UnlockPenguinFeedMessage2011";
		unlockFeedCaption = "UnlockPenguinFeedCaption2011";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2011";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2011";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2011";
	}
}
