/*
 * Sends a message-send log entry with the user, the receiver, a message type and a status code,
 * and ignores both the reply and transport failures.
 */
using UnityEngine;
using System.Security.Cryptography;
using Ionic.Zlib;

public class WWWLog_kakao : WWWProtocolBase
{

	public string	m_user_id;
	public string	m_receiverID;
	public int		m_messageType;
	public int		m_statusCode;
	
	public WWWLog_kakao() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		setCategory("log_kakao#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		
		addParam("user_id",	m_user_id);
		addParam("receiver_id", m_receiverID );

		// m_messageType and m_statusCode go out under keys that differ from their field names.
		addParam("client_type", m_messageType);
		addParam("kakao_status", m_statusCode);
		
		return _form;
	}
	
	
	/// <summary>
	/// No callback exists, so the request is fire-and-forget.
	/// </summary>
	protected override void ProcessResponse(WWW www)
	{
		
	}
	
	protected override void ProcessWWWError(WWW www)
	{
		
	}
}
