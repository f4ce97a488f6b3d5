public struct PowerupItem
{
	public int powerup_id; 
	public int count;//!< And 연산처리.
}
