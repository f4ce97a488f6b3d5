/// <summary>
/// Friend-top-rank callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void Get_friend_top_rankCallBack(Get_friend_top_rankCBData cbData);

public struct  Get_friend_top_rankCBData
{
	public CommonCBData Result;
}
