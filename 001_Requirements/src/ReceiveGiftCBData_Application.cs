/// <summary>
/// Receive-gift callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void ReceiveGiftCallBack(ReceiveGiftCBData cbData);

public struct ReceiveGiftCBData
{
	public CommonCBData Result;
}
