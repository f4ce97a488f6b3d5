/// <summary>
/// Penguin whose id is passed in, with display name, ability text and icon, selection and in-game
/// prefabs, and icon. It costs 45 in the Snow currency, and its feed message keys end in 2003.
/// </summary>
public class YellowPenguinDescription : PenguinDescription
{
    public YellowPenguinDescription(int id) : base(id)
    {
        _name = "킹";
        abillityText = "업그레이드 지속력\n20% 증가";
        abillityIconName = "Shop_img_time";
        SetPurchasableCost(45);
        PaymentType = ShopPaymentType.Snow;
        selectionPenguinName = "CharacterSelection/penguin_yellow";
        ingamePenguinName = "CharacterIngame/penguin_yellow";
        iconName = "Main_Img_Character01";
        unlockFeedMessage = "UnlockPenguinFeedMessage2003";
        unlockFeedCaption = "UnlockPenguinFeedCaption2003";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2003";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2003";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2003";
    }
}
