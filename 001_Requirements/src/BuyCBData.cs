/// <summary>
/// Groups shared purchase failure codes, 207 to 226, as constants with no instance fields.
/// </summary>
public struct BuyCBData
{
	public const int NOT_ENOUGH_COIN = 208;
	public const int NOT_ENOUGH_GOLD = 209;
	public const int NOT_ENOUGH_TOKEN = 226;
	public const int ITEM_COUNT_LIMIT = 223;
	public const int ALREADY_UPGADED_LEVEL = 215;
	public const int INSUFFICIENT_UPGRADED_LEVEL = 216;
	public const int ALREADY_BOUGHT = 207;
}
