/// <summary>
/// Gold-purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BuyGoldCallBack(BuyGoldCBData cbData);

public struct BuyGoldCBData
{
	public CommonCBData Result;

}
