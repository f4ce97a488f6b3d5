/// <summary>
/// Penguin whose id is passed in, with display name, selection and in-game prefabs, icon, and
/// ability text and icon. It is bought for 10000 in the Snow currency, and its feed message keys
/// end in 2004.
/// </summary>
public class TubbyPenguinDescription : PenguinDescription
{
    public TubbyPenguinDescription(int id)
        : base(id)
	{
			_name = "터비";
        selectionPenguinName = "CharacterSelection/penguin_tubby";
        ingamePenguinName = "CharacterIngame/penguin_tubby";
        iconName = "Main_Img_Character13";
        PaymentType = ShopPaymentType.Snow;
        SetPurchasableCost(10000);
        abillityText = "점프 수 1회 증가\n보너스 물고기 25%\n획득";
        abillityIconName = "Shop_img_item_doublefishAndJump";
        unlockFeedMessage = "UnlockPenguinFeedMessage2004";
        unlockFeedCaption = "UnlockPenguinFeedCaption2004";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2004";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2004";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2004";
	}
}
