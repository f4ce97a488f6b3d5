/// <summary>
/// Apple purchase callback payload: shared Result, the product id, and codes 229 and 230.
/// </summary>
public delegate void BuyAppleInAppItemCallBack(BuyAppleInAppItemCBData cbData);

public struct BuyAppleInAppItemCBData
{
	public CommonCBData Result;
	public string ProductID;
	public const int ALREADY_PAID = 229;
	public const int OTHER_USER_PAID = 230;
}
