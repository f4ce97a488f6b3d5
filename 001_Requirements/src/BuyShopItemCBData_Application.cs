/// <summary>
/// Shop-item purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BuyShopItemCallBack(BuyShopItemCBData cbData);

public struct BuyShopItemCBData
{
	public CommonCBData Result;
}
