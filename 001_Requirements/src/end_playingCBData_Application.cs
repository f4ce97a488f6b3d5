/// <summary>
/// End-of-run payload; level_up, heart_charged and highscore_up each equal 1 when set, and code 222
/// marks a duplicated request.
/// </summary>
public delegate void EndPlayingCallBack(EndPlayingCBData cbData);

public struct EndPlayingCBData
{
	public CommonCBData Result;

	public int level_up;
	public const int LEVEL_UP = 1;
	public int heart_charged;
	public const int HEART_CHARGED = 1;
	public int highscore_up;
	public const int HIGH_SCORE_UP = 1;
	public const int DUPLICATED_REQUEST = 222;
}
