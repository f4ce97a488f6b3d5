/// <summary>
/// Broadcast-message callback payload holding only the shared Result code and message.
/// </summary>
public delegate void BroadcastMessageCallBack(BroadcastMessageCBData cbData);

public struct BroadcastMessageCBData
{
	public CommonCBData Result;

}
