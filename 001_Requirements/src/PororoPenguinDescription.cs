/// <summary>
/// Penguin whose id is passed in, with display name, selection and in-game prefabs, icon and
/// ability text. It is bought for 10000 in Cash, and its feed message keys end in 2004.
/// </summary>
public class PororoPenguinDescription : PenguinDescription
{
    public PororoPenguinDescription(int id)
        : base(id)
    {
        _name = "뽀로로";
        selectionPenguinName = "CharacterSelection/penguin_pororo";
        ingamePenguinName = "CharacterIngame/penguin_pororo";
        iconName = "Main_Img_Character10";
        PaymentType = ShopPaymentType.Cash;
        SetPurchasableCost(10000);
        abillityText = "보너스 스코어 30% 획득";
        abillityIconName = "Shop_img_item_bonus";
        unlockFeedMessage = "UnlockPenguinFeedMessage2004";
        unlockFeedCaption = "UnlockPenguinFeedCaption2004";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2004";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2004";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2004";
    }
}
