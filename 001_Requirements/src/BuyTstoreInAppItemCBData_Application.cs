/// <summary>
/// Tstore purchase callback payload: shared Result, product id, and codes 229 and 230.
/// </summary>
public delegate void BuyTstoreInAppItemCallBack(BuyTstoreInAppItemCBData cbData);

public struct BuyTstoreInAppItemCBData
{
	public CommonCBData Result;
	public string ProductID;
	public const int ALREADY_PAID = 229;
	public const int OTHER_USER_PAID = 230;
}
