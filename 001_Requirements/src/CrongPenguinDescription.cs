/// <summary>
/// Fixed data for a penguin bought for 10000 cash that raises the rocket booster chance and dampens
/// speed gain. It also holds the prefab paths, the menu icon, and the localization keys for the
/// unlock feed post.
/// </summary>
public class CrongPenguinDescription : PenguinDescription
{
    public CrongPenguinDescription(int id) : base(id)
    {
        _name = "크롱";
        abillityText = "로켓부스터 출현확률 증가\n+ 속도 증가폭 30% 감소";
        abillityIconName = "Shop_img_item_rocketAndSpeedDown";
        PaymentType = ShopPaymentType.Cash;
        SetPurchasableCost(10000);
        selectionPenguinName = "CharacterSelection/penguin_crong";
        ingamePenguinName = "CharacterIngame/penguin_crong";
        iconName = "Main_Img_Character12";
        unlockFeedMessage = "UnlockPenguinFeedMessage2092";
        unlockFeedCaption = "UnlockPenguinFeedCaption2092";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2092";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2092";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2092";
    }
}
