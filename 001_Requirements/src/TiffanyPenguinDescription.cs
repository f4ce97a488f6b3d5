/// <summary>
/// Penguin whose id is passed in, with display name, selection and in-game prefabs, icon, and
/// ability text and icon. It is bought for 10000 in the Snow currency, and its feed message keys
/// reuse the 2004 set.
/// </summary>
public class TiffanyPenguinDescription : PenguinDescription
    {
        public TiffanyPenguinDescription(int id)
            : base(id)
        {
            _name = "T파니";
            selectionPenguinName = "CharacterSelection/penguin_tiffany";
            ingamePenguinName = "CharacterIngame/penguin_tiffany";
            iconName = "Main_Img_Character14";
            PaymentType = ShopPaymentType.Snow;
            SetPurchasableCost(10000);
            abillityText = "보너스 스코어 20% 획득\n속도 증가폭 30%감소";
            abillityIconName = "Shop_img_item_doubleScoreAndSpeedDown";
            unlockFeedMessage = "UnlockPenguinFeedMessage2004";
            unlockFeedCaption = "UnlockPenguinFeedCaption2004";
            unlockFeedLinkText = "UnlockPenguinFeedLinkText2004";
            unlockFeedLinkUrl = "UnlockPenguinFeedLinkUrl2004";
            unlockFeedImageLinkUrl = "UnlockPenguinFeedImageUrl2004";
        }
    }
