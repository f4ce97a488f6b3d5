/// <summary>
/// Gives the ninja penguin fixed data in its constructor: its shown name and ability text, a price
/// of 55 paid in snow, its selection and in-game prefab paths, its icon, and the strings for its
/// unlock feed post.
/// </summary>
public class NinjaPenguinDescription : PenguinDescription
{
    public NinjaPenguinDescription(int id) : base(id)
    {
        _name = "닌자";
        abillityText = "보너스 물고기\n20% 획득";
        abillityIconName = "Shop_img_item_doublefish";
        PaymentType = ShopPaymentType.Snow;
        SetPurchasableCost(55);
        selectionPenguinName = "CharacterSelection/penguin_ninja";
        ingamePenguinName = "CharacterIngame/penguin_ninja";
        iconName = "Main_Img_Character02";
        unlockFeedMessage = "UnlockPenguinFeedMessage2009";
        unlockFeedCaption = "UnlockPenguinFeedCaption2009";
        unlockFeedLinkText = "UnlockPenguinFeedLinkText2009";
        unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2009";
        unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2009";
    }
}
