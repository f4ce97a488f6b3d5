/// <summary>
/// Penguin costing 80000 with PaymentType left at None. Its yearly shop window opens month 10 day 1
/// and lasts 31 days, and its feed keys end 2008.
/// </summary>
public class PumpkinPenguinDescription : PenguinDescription
{
	public PumpkinPenguinDescription (int id) : base (id)
	{
		_name = "Pumguin";
		selectionPenguinName = "CharacterSelection/penguin_pumpkin";
		ingamePenguinName = "CharacterIngame/penguin_pumpkin";
		iconName = "superpenguin_fb_feed_08";
		SetPurchasableCost (80000);
		shopAvailableMonth = 10;
		shopAvailableDay = 1;
		shopAvailableDurationDays = 31;
		unlockFeedMessage = "UnlockPenguinFeedMessage2008";
		unlockFeedCaption = "UnlockPenguinFeedCaption2008";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2008";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2008";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2008";
	}
}
