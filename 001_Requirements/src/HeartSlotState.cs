/// <summary>
/// Heart slot state values: NORMAL is 0, UPGRADE is 1.
/// </summary>
public enum HeartSlotState
{
	NORMAL,	
	UPGRADE,	
}
