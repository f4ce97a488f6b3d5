/*
 * Sends a logout record for m_user_id with the common parameters and ignores both the reply and
 * any transport failure.
 */
using UnityEngine;
using System.Security.Cryptography;
using Ionic.Zlib;


public class WWWLog_logout : WWWProtocolBase
{

	public string m_user_id;

	public WWWLog_logout() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		setCategory("log_logout#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		
		addParam("user_id", m_user_id);

		return _form;
	}

	/// <summary>
	/// No callback or state change follows the reply.
	/// </summary>
	protected override void ProcessResponse(WWW www)
	{
	}

	protected override void ProcessWWWError(WWW www)
	{
	}
}
