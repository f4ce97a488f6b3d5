/// <summary>
/// Mystery purchase payload with drawn pickItems; its -1 and 99 equal CommonCBData's WWWERROR and
/// FAIL.
/// </summary>
public delegate void BuyMysteryCallBack(BuyMysteryCBData cbData);

public struct BuyMysteryCBData
{
	public const int WWWERROR = -1;
	public CommonCBData Result;
	public pickItem[] pickItems;
	public const int BUY_FAIL = 99;
}
