/// <summary>
/// Character id with an int opened value rather than a bool.
/// </summary>
public struct Playercharacter
{
	public int character_id; 
	public int opened;
}
