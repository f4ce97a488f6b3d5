/// <summary>
/// Fixed data for a penguin bought for 25000 fish. It holds the display name and ability text, the
/// ability icon, the selection and in-game prefab paths, the menu icon, and the localization keys
/// for the unlock feed post.
/// </summary>
public class BeaverPenguinDescription : PenguinDescription
{
    public BeaverPenguinDescription(int id) : base(id)
    {
        _name = "비버";
        abillityText = "보너스 스코어\n15% 획득";
        abillityIconName = "Shop_img_item_bonus";
        PaymentType = ShopPaymentType.Fish;
        SetPurchasableCost(25000);
        selectionPenguinName = "CharacterSelection/penguin_beaver";
        ingamePenguinName = "CharacterIngame/penguin_beaver";
        iconName = "Main_Img_Character05";
        unlockFeedMessage = "UnlockPenguinFeedMessage2008";
        unlockFeedCaption = "UnlockPenguinFeedCaption2008";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2008";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2008";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2008";
    }
}
