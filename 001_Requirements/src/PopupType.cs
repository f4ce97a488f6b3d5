/// <summary>
/// Popup kinds numbered 0 to 22, Provision through LastRank; None is -1 and Count is 23.
/// </summary>
public enum PopupType
{
	None = -1,

	Provision,
	Notice,
	WebNotice,
	Review,
	Message,
	Invite,
	CacaoShop,
	HeartShop,
	SnowShop,
	FishShop,
	AchievementPopup,
	HeartFriend,
	GiftSend,
	Setting,
	Confirm,
	Alert,
	Ask,
	InviteReward,
	DailyReward,
	Brag,
	Reward,
	Help,
	LastRank,

	Count
}
