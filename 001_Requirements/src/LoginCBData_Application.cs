/// <summary>
/// Login callback payload with login and logout times, first-login and first-today flags, day
/// count, a reward, and codes 219 and 210.
/// </summary>
public delegate void LoginCallBack(LoginCBData cbData);

public struct LoginCBData
{
	public CommonCBData Result;

	public long LoginTime;

	public long LogoutTime;
	
	public bool FirstLogin;

	public bool TodayFirst;

	public int DayCount;

	public RewardGiftType GiftType;

	public int GiftCount;

	public int RemainTime;

	public const int BLOCKED_USER = 219;
    public const int UNREGISTERED_USER = 210;

}
