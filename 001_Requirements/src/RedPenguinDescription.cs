/// <summary>
/// Penguin whose id is passed in, with display name, ability text and icon, prefabs, and feed keys
/// ending 2001. It costs 25000 in the Fish currency.
/// </summary>
public class RedPenguinDescription : PenguinDescription
{
	public RedPenguinDescription (int id) : base (id)
	{
			_name = "앵그리";
		abillityText = "진격의 펭귄\n출현확률 증가";
		abillityIconName = "Shop_img_item_invincibility";
		selectionPenguinName = "CharacterSelection/penguin_red";
		ingamePenguinName = "CharacterIngame/penguin_red";
			iconName = "Main_Img_Character08";
			SetPurchasableCost (25000);
			PaymentType = ShopPaymentType.Fish;
		unlockFeedMessage = "UnlockPenguinFeedMessage2001";
		unlockFeedCaption = "UnlockPenguinFeedCaption2001";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2001";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2001";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2001";
	}
}
