/// <summary>
/// Pairs an upgrade id with the player's current level in it.
/// </summary>
public struct PlayerUpgrade
{
	public int upgrade_id;	
	public int level;
}
