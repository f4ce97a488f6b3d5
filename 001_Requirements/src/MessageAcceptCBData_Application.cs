/// <summary>
/// Message-accept payload; code 212 means message not found, 213 already processed.
/// </summary>
public delegate void MessageAcceptCallBack(MessageAcceptCBData cbData);

public struct MessageAcceptCBData
{
	public CommonCBData Result;
	public const int NOT_FOUND_MESSAGE = 212;
	public const int ALREADY_PROCESSED_MESSAGE = 213;
}
