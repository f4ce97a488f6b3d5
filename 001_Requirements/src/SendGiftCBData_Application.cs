/// <summary>
/// Gift-send payload: notice, reset time, gifts left and time remaining; codes 203 to 206 report
/// send failures.
/// </summary>
public delegate void SendGiftCallBack(SendGiftCBData cbData);

public struct SendGiftCBData
{
	public CommonCBData Result;

	public string notice_message;

	public float GiftResetTime;

	public int GiftLeftCount;

	public int GiftRemainTime;

	public const int NO_TIME = 203;
	public const int NO_USER = 206;
	public const int NO_COUNT = 204;
	public const int BLOCKED_USER = 205;
}
