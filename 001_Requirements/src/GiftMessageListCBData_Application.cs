/// <summary>
/// Gift-message-list callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void GiftMessageListCallBack(GiftMessageListCBData cbData);

public struct GiftMessageListCBData
{
	public CommonCBData Result;
}
