/// <summary>
/// Google purchase callback payload: Result, product id, and already-paid code 229.
/// </summary>
public delegate void BuyGoogleInAppItemCallBack(BuyGoogleInAppItemCBData cbData);

public struct BuyGoogleInAppItemCBData
{
	public CommonCBData Result;
	public string ProductID;
	public const int ALREADY_PAID = 229;
}
