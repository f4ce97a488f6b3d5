/// <summary>
/// New-message-count callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void MessageNew_countCallBack(MessageNew_countCBData cbData);

public struct MessageNew_countCBData
{
	public CommonCBData Result;
}
