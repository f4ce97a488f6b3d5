/// <summary>
/// Device-unregister callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void UnregisterDeviceCallBack(UnregisterDeviceCBData cbData);

public struct UnregisterDeviceCBData
{
	public CommonCBData Result;
	
}
