/*
 * Seasons Normal, Christmas, NewYear as 0 to 2; Count 3, None -1.
 */
using UnityEngine;

public enum SeasonType
{
	None = -1,
	Normal,
	Christmas,
	NewYear,
	Count
}
