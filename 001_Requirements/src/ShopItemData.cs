/// <summary>
/// Describes one shop entry: an in-app item ID, an item type, a payment type, item and payment
/// counts, and a bonus rate kept as text. The parameterless constructor chains to the full one with
/// empty strings, both enums at None and both counts at -1. The two enum properties are stored in
/// int fields and cast on every get and set, so any int value round-trips unchanged.
/// </summary>
public class ShopItemData
{
    private string m_InAppItemID;
    private int m_ItemType;
    private int m_PaymentType;
    private int m_ItemCount;
    private int m_PaymentCount;
    private string m_BonusRate = string.Empty;

    public ShopItemData() : this(string.Empty, ShopItemType.None, ShopPaymentType.None, -1, -1, string.Empty)
    {
    }

    public ShopItemData(
            string inAppItemID, ShopItemType itemType, ShopPaymentType paymentType, int itemCnt, int paymentCnt, string bonusRate
    )
    {
        InAppItemID = inAppItemID;
        ItemType = itemType;
        PaymentType = paymentType;
        ItemCount = itemCnt;
        PaymentCount = paymentCnt;
        BonusRate = bonusRate;
    }

    public string InAppItemID { get { return m_InAppItemID; } set { m_InAppItemID = value; } }
    public ShopItemType ItemType { get { return (ShopItemType)m_ItemType; } set { m_ItemType = (int)value; } }
    public ShopPaymentType PaymentType { get { return (ShopPaymentType)m_PaymentType; } set { m_PaymentType = (int)value; } }
    public int ItemCount { get { return m_ItemCount; } set { m_ItemCount = value; } }
    public int PaymentCount { get { return m_PaymentCount; } set { m_PaymentCount = value; } }
    public string BonusRate { get { return m_BonusRate; } set { m_BonusRate = value; } }
}
