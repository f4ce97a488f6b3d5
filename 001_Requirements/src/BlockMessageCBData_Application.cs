/// <summary>
/// Block-message callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void BlockMessageCallBack(BlockMessageCBData cbData);

public struct BlockMessageCBData
{
	public CommonCBData Result;
}
