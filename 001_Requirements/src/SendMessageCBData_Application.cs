/// <summary>
/// Send-message callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void SendMessageCallBack(SendMessageCBData cbData);

public struct SendMessageCBData
{
	public CommonCBData Result;
}
