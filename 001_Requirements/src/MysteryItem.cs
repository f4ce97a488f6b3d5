/// <summary>
/// Pairs an item id with its count as two plain ints.
/// </summary>
public struct MysteryItem
{
	public int item_id; 
	public int item_count;
}
