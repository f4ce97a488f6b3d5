/*
 * Declares user_id, message_id and a callback, but sends the empty form under an empty category
 * and handles no reply or error.
 */
using UnityEngine;
public class WWWMessage_accept_all : WWWProtocolBase
{
	public string user_id;

	public int message_id;

	public MessageAccept_allCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory(string.Empty);
	}

	protected override WWWForm MakeSendingPacket()
	{
		return _form;
	}

	protected override void ProcessResponse(WWW www)
	{
	}

	protected override void ProcessWWWError(WWW www)
	{
	}
}
