/// <summary>
/// Penguin whose id is passed in, with display name, prefabs, icon and ability text. It costs 10000
/// in Cash, and its feed message keys end in 2004.
/// </summary>
public class PobyPenguinDescription : PenguinDescription
{
	public PobyPenguinDescription (int id) : base (id)
	{
			_name = "포비";
		selectionPenguinName = "CharacterSelection/penguin_poby";
		ingamePenguinName = "CharacterIngame/penguin_poby";
			iconName = "Main_Img_Character11";
		abillityText = "진격의펭귄 확률증가\n+ 업그레이드 지속력 30% 증가";
		abillityIconName = "Shop_img_GiantAndUpgrade";
			PaymentType = ShopPaymentType.Cash;
			SetPurchasableCost(10000);
		unlockFeedMessage = "UnlockPenguinFeedMessage2004";
		unlockFeedCaption = "UnlockPenguinFeedCaption2004";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2004";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2004";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2004";
	}
}
