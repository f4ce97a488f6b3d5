/// <summary>
/// Three end-of-score states numbered 0 to 2: normal, rank up, score up.
/// </summary>
public enum EndScoreState
{
	ES_NORMAL,
	ES_RANKUP,
	ES_SCOREUP,

};
