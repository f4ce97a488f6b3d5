/// <summary>
/// Penguin whose id is passed in, with display name, selection and in-game prefabs, and icon. It
/// costs 50 in the Snow currency, has no ability text, and its feed keys end 2010.
/// </summary>
public class XmasPenguinDescription : PenguinDescription
{
    public XmasPenguinDescription(int id) : base(id)
    {
		_name = "산타";
        selectionPenguinName = "CharacterSelection/penguin_xmas";
        ingamePenguinName = "CharacterIngame/penguin_xmas";
        iconName = "Main_Img_Character15";
        PaymentType = ShopPaymentType.Snow;
		SetPurchasableCost (50);
		unlockFeedMessage = "UnlockPenguinFeedMessage2010";
		unlockFeedCaption = "UnlockPenguinFeedCaption2010";
		unlockFeedLinkText = "UnlockPenguinFeedLinkText2010";
		unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2010";
		unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2010";
    }
}
