/// <summary>
/// Level-skip purchase callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BuyLevel_skipCallBack(BuyLevel_skipCBData cbData);

public struct BuyLevel_skipCBData
{

	public CommonCBData Result;

}
