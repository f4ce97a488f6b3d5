/// <summary>
/// Top-rank-list callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void TopRankListCallBack(TopRankListCBData cbData);

public struct TopRankListCBData
{
	public CommonCBData Result;

}
