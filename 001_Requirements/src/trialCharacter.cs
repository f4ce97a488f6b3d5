/// <summary>
/// Pairs a trial character id with a count as two ints.
/// </summary>
public struct trialCharacter
{
	public int character_id;
	public int count;
}
