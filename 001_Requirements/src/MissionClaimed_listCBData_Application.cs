/// <summary>
/// Claimed-missions payload; code 214 means the mission was already claimed.
/// </summary>
public delegate void MissionClaimed_listCallBack(MissionClaimed_listCBData cbData);
public struct MissionClaimed_listCBData
{
	public CommonCBData Result;
	public const int ALREADY_CLAIMED_MISSION = 214;

}
