/// <summary>
/// Clothing id with an int opened value rather than a bool.
/// </summary>
public struct Playerclothing
{
	public int clothing_id; 
	public int opened;
}
