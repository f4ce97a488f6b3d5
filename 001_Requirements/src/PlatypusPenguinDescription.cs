/// <summary>
/// Penguin whose id is passed in, with display name, ability text and icon, selection and in-game
/// prefabs, and feed keys ending 2007. It costs 25000 in the Fish currency.
/// </summary>
public class PlatypusPenguinDescription : PenguinDescription
{
	public PlatypusPenguinDescription (int id) : base (id)
	{
		_name = "라쿤덕";
		abillityText = "로켓부스터\n출현확률 증가";
		abillityIconName = "Shop_img_item_rocket";
		selectionPenguinName = "CharacterSelection/penguin_platypus";
		ingamePenguinName = "CharacterIngame/penguin_platypus";
		iconName = "Main_Img_Character09";
        
		SetPurchasableCost (25000);
		PaymentType = ShopPaymentType.Fish;
		unlockFeedMessage = "UnlockPenguinFeedMessage2007";
		unlockFeedCaption = "UnlockPenguinFeedCaption2007";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2007";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2007";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2007";
	}
}
