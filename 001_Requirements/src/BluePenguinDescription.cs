/// <summary>
/// Fixed data for a penguin bought for 45 snow. It has an empty ability text and icon, its
/// selection and in-game prefab paths, the menu icon, and the localization keys for the unlock feed
/// post.
/// </summary>
public class BluePenguinDescription : PenguinDescription
{
    public BluePenguinDescription(int id) : base(id)
    {
        _name = "블루";
        abillityText = "";
        abillityIconName = "";
        PaymentType = ShopPaymentType.Snow;
        SetPurchasableCost(45);
        selectionPenguinName = "CharacterSelection/penguin_blue";
        ingamePenguinName = "CharacterIngame/penguin_blue";
        iconName = "Main_Img_Character00";
        unlockFeedMessage = "UnlockPenguinFeedMessage2004";
        unlockFeedCaption = "UnlockPenguinFeedCaption2004";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2004";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2004";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2004";
    }
}
