/// <summary>
/// Unregister callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void UnregisterCallBack(UnregisterCBData cbData);

public struct UnregisterCBData
{
	public CommonCBData Result;

}
