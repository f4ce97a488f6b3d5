/*
 * Gift button states; None is -1, and Count is 5 after five states.
 */
using UnityEngine;

public enum GiftBtnType
{
	None = -1,

	MineOff,
	MineOn,

	FriendOff,
	FriendOn,
    FriendChocoOn,

	Count
}
