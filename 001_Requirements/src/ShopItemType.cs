/*
 * Nine shop categories, Snow 0 through Upgrade 8; Count 9, None -1.
 */
using UnityEngine;

public enum ShopItemType
{
	None = -1,

	Snow,
	Fish,
	Heart,
	HeartSlot,
	Character,
	LevelSkip,
	MysteryBox,
	Revival,
	Upgrade,

	Count,
}
