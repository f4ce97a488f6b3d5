/// <summary>
/// Start-of-play callback payload; Result.Code may also carry 218, 217 or 224.
/// </summary>
public delegate void BeginPlayingCallBack(BeginPlayingCBData cbData);

public struct BeginPlayingCBData
{
	public CommonCBData Result;

	public const int TRIAL_EXPIRED = 218;
	public const int NOT_ENOUGH_HEART = 217;
	public const int NOT_ENOUGH_ITEM = 224;
}
