/// <summary>
/// Message-list callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void MessageListCallBack(MessageListCBData cbData);

public struct MessageListCBData
{
	public CommonCBData Result;
}
