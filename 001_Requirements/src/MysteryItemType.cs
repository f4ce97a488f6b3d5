/// <summary>
/// Four mystery reward kinds numbered 0 to 3: SNOW, FISH, HEART, ITEM.
/// </summary>
public enum MysteryItemType
{
	SNOW,
	FISH,
	HEART,
	ITEM,
}
