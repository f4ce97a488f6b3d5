/// <summary>
/// Shop-item-list callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void ShopItemListCallBack(ShopItemListCBData cbData);

public struct ShopItemListCBData
{
	public CommonCBData Result;
}
