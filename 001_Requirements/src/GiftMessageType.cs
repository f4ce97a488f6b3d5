/*
 * Gift message kinds Snow to Token as 0 to 3; Count 4, None -1.
 */
using UnityEngine;

public enum GiftMessageType
{
	None = -1,

	Snow,
	Fish,
	Heart,
	Token,

	Count
}
