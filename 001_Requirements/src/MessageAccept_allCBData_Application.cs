/// <summary>
/// Accept-all payload; shares codes 212 and 213 with the single-message accept.
/// </summary>
public delegate void MessageAccept_allCallBack(MessageAccept_allCBData cbData);

public struct MessageAccept_allCBData
{
	public CommonCBData Result;
	public const int NOT_FOUND_MESSAGE = 212;
	public const int ALREADY_PROCESSED_MESSAGE = 213;
}
