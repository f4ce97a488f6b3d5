/// <summary>
/// Social message kinds: SEND_GIFT 0 through INVITE 3, NONE -1.
/// </summary>
public enum messageType
{
	NONE = -1,
	SEND_GIFT,
	BRAG_RANK,
	BRAG_SCORE,
	INVITE,
}
