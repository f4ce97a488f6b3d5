/// <summary>
/// Penguin whose id is passed in, with display name, ability text and icon, prefabs, and feed keys
/// ending 2006. It costs 65 in the Snow currency.
/// </summary>
public class RobottoPenguinDescription : PenguinDescription
{
	public RobottoPenguinDescription (int id) : base (id)
	{
			_name = "로보";
		abillityText = "점프 수 1회\n증가";
		abillityIconName = "Shop_img_onejump";
		selectionPenguinName = "CharacterSelection/penguin_robotto";
		ingamePenguinName = "CharacterIngame/penguin_robotto";
			iconName = "Main_Img_Character07";
        
			SetPurchasableCost (65);
			PaymentType = ShopPaymentType.Snow;
		unlockFeedMessage = "UnlockPenguinFeedMessage2006";
		unlockFeedCaption = "UnlockPenguinFeedCaption2006";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2006";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2006";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2006";
	}
}
