/// <summary>
/// Friend-list payload: Result plus list reset time and server time.
/// </summary>
public struct FriendListCBData
{
	public CommonCBData Result;

	public float ListResetTime;
	public long ServerTime;

}
    
public delegate void FriendListCallBack(FriendListCBData cbData);
