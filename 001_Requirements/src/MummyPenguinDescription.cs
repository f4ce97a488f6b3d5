/// <summary>
/// Fixed data for one purchasable penguin with the given id: display name and ability text, a
/// Snow-currency price of 65, resource paths for the selection and in-game models, a main icon
/// name, and localization keys for the unlock feed post.
/// </summary>
public class MummyPenguinDescription : PenguinDescription
{
    public MummyPenguinDescription(int id) : base(id)
    {
        _name = "머미";
        abillityText = "부활 1회\n추가";
        abillityIconName = "Shop_img_item_revival";
        PaymentType = ShopPaymentType.Snow;
        SetPurchasableCost(65);
        selectionPenguinName = "CharacterSelection/penguin_mummy";
        ingamePenguinName = "CharacterIngame/penguin_mummy";
        iconName = "Main_Img_Character04";
        unlockFeedMessage = "UnlockPenguinFeedMessage2011";
        unlockFeedCaption = "UnlockPenguinFeedCaption2011";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2011";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2011";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2011";
    }
}
