/// <summary>
/// Heart-pack purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BuyHeart_packCallBack(BuyHeart_packCBData cbData);

public struct BuyHeart_packCBData
{
	public CommonCBData Result;

}
