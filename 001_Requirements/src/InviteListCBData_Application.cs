/// <summary>
/// Invite-list callback payload carrying only the shared Result code and message.
/// </summary>
public delegate void InviteListCallBack(InviteListCBData cbData);

public struct InviteListCBData
{
	public CommonCBData Result;
}
