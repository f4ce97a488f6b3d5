using UnityEngine;

public enum RewardGiftType
{
	None,				//!< DB내 숫자 고정
	Snow,				//!< DB내 숫자 고정
	Fish,				//!< DB내 숫자 고정
	Heart,				//!< DB내 숫자 고정

	Count,
}
