/*
 * Sends a debug message to the server with the common parameters, and neither the reply nor a
 * transport failure is handled.
 */
using UnityEngine;
using System.Security.Cryptography;
using Ionic.Zlib;

public class WWWLog_debug : WWWProtocolBase
{

	public string	m_user_id;
	public string	m_dmessege;

	public WWWLog_debug() : base()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		
		setCategory("log_debug#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		
		// The user id is sent under user_id_opt, unlike the user_id key of the other requests.
		addParam("user_id_opt", m_user_id);

		addParam("dmessage", m_dmessege );


		return _form;
	}


	/// <summary>
	/// There is no callback, so nothing reports back to the caller.
	/// </summary>
	protected override void ProcessResponse(WWW www)
	{
	
	}

	protected override void ProcessWWWError(WWW www)
	{
	
	}
}
