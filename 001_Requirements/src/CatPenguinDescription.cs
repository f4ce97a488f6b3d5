/// <summary>
/// Fixed data for a penguin bought for 65 snow that has an extra revival and bonus fish. It also
/// holds the prefab paths, the menu icon, and the localization keys for the unlock feed post.
/// </summary>
public class CatPenguinDescription : PenguinDescription
{
    public CatPenguinDescription(int id) : base(id)
    {
        _name = "냥이";
        abillityText = "부활 1회 추가\n+ 보너스 물고기 20% 획득";
        abillityIconName = "Shop_img_item_revivalAndFish";
        PaymentType = ShopPaymentType.Snow;
        SetPurchasableCost(65);
        selectionPenguinName = "CharacterSelection/penguin_cat";
        ingamePenguinName = "CharacterIngame/penguin_cat";
        iconName = "Main_Img_Character06";
        unlockFeedMessage = "UnlockPenguinFeedMessage2014";
        unlockFeedCaption = "UnlockPenguinFeedCaption2014";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2014";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2014";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2014";
    }
}
