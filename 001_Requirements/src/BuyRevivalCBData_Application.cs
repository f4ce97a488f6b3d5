/// <summary>
/// Revival purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BuyRevivalCallBack(BuyRevivalCBData cbData);

public struct BuyRevivalCBData
{
	public CommonCBData Result;
}
