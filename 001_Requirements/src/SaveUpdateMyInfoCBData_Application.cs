/// <summary>
/// Save-my-info callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void SaveUpdateMyInfoCallBack(SaveUpdateMyInfoCBData cbData);

public struct SaveUpdateMyInfoCBData
{
	public CommonCBData Result;
}
