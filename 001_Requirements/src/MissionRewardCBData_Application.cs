/// <summary>
/// Mission reward payload; uses the same 214 already-claimed code as the claimed list.
/// </summary>
public delegate void MissionRewardCallBack(MissionRewardCBData cbData);

public struct MissionRewardCBData
{
	public CommonCBData Result;
	public const int ALREADY_CLAIMED_MISSION = 214;

}
