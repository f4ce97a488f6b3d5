/// <summary>
/// Invite callback payload: reward type and count, remaining time, invite count, a notice, and
/// failure codes 201, 202, 227 and 228.
/// </summary>
public delegate void SendInviteCallBack(SendInviteCBData cbData);

public struct SendInviteCBData
{
	public CommonCBData Result;

	public RewardGiftType GiftType;

	public int GiftCount;

	public int InviteRemainTime;

	public int InviteCount;

	public string notice_message;

	public const int NO_TIME = 201;
	public const int NO_COUNT = 202;
	public const int FAKEUSER = 227;
	public const int GAMEQUOTA = 228;
}
