/*
 * Sends an unregister request for m_user_id under "unregister#". On code 0, m_CallBack receives
 * the parsed UnregisterCBData. Any nonzero code, or a body that does not parse, goes to
 * ProcessServerError, which passes the network manager's result to the same callback. No local
 * data is changed here.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWUnregister : WWWProtocolBase
{
	public string m_user_id;

	public UnregisterCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("unregister#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		return _form;
	}

	protected override void ProcessResponse(WWW www)
	{
		Dictionary<string, object> dictionary = JsonUtil.JsonDeserialize(www.text);
		if (dictionary == null)
		{
			ProcessServerError(default(CommonCBData));
			return;
		}
		Dictionary<string, object> dataDict = DataManager.Inst.DoJsonDeserializeResult(dictionary);
		UnregisterCBData unregisterCBData = new UnregisterCBData();
		unregisterCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		unregisterCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		if (dictionary == null)
		{
			ProcessServerError(unregisterCBData.Result);
			return;
		}
		// Only code 0 counts as success; unlike other requests, no codes are special-cased with
		// their own messages.
		if (unregisterCBData.Result.Code != 0)
		{
			ProcessServerError(unregisterCBData.Result);
			return;
		}
		m_CallBack(unregisterCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		UnregisterCBData unregisterCBData = new UnregisterCBData();
		unregisterCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(unregisterCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		UnregisterCBData unregisterCBData = new UnregisterCBData();
		unregisterCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(unregisterCBData);
	}
}
