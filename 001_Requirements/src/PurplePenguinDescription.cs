/// <summary>
/// Penguin whose id is passed in, with display name, ability text and icon, prefabs, and feed keys
/// ending 2002. It costs 45 in the Snow currency.
/// </summary>
public class PurplePenguinDescription : PenguinDescription
{
	public PurplePenguinDescription (int id) : base (id)
	{
			_name = "큐티";
		abillityText = "게임속도 증가폭\n20% 감소";
		abillityIconName = "Shop_img_item_speed";
			SetPurchasableCost(45);
			PaymentType = ShopPaymentType.Snow;
		selectionPenguinName = "CharacterSelection/penguin_purple";
		ingamePenguinName = "CharacterIngame/penguin_purple";
			iconName = "Main_Img_Character03";
		unlockFeedMessage = "UnlockPenguinFeedMessage2002";
		unlockFeedCaption = "UnlockPenguinFeedCaption2002";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2002";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2002";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2002";
	}
}
