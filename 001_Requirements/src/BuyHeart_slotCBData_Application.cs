/// <summary>
/// Heart-slot purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BuyHeart_slotCallBack(BuyHeart_slotCBData cbData);

public struct BuyHeart_slotCBData
{
	public CommonCBData Result;

}
