/// <summary>
/// Logout callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void LogoutCallBack(LogoutCBData cbData);

public struct LogoutCBData
{
	public CommonCBData Result;

}
