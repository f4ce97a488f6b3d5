/*
 * Accepts one message by id: the form carries the common parameters, user_id and message_id under
 * the "message_accept#" category, and the reply becomes a MessageAcceptCBData for m_CallBack. On
 * code 0 every data subject in the reply is reloaded into DataManager before the callback runs. An
 * already-processed or unknown message gets a fixed Korean text and still reaches the callback
 * without touching local data. Other nonzero codes and unparseable replies go to the network
 * manager's error path instead.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWMessage_accept : WWWProtocolBase
{
	public string m_user_id;

	public int m_message_id;

	public MessageAcceptCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("message_accept#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		addParam("message_id", m_message_id);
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
		MessageAcceptCBData messageAcceptCBData = new MessageAcceptCBData();
		messageAcceptCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		messageAcceptCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		// These two codes overwrite the server msg with fixed Korean text and skip data
		// extraction, but are still delivered as normal results rather than as server errors.
		if (messageAcceptCBData.Result.Code == MessageAcceptCBData.ALREADY_PROCESSED_MESSAGE)
		{
			messageAcceptCBData.Result.Message = "이미 수락한 메시지 입니다.";
		}
		else if (messageAcceptCBData.Result.Code == MessageAcceptCBData.NOT_FOUND_MESSAGE)
		{
			messageAcceptCBData.Result.Message = "알 수없는 메시지 입니다.";
		}
		else
		{
			if (messageAcceptCBData.Result.Code != 0)
			{
				ProcessServerError(messageAcceptCBData.Result);
				return;
			}
			ExtractCommonData(dictionary);
		}
		m_CallBack(messageAcceptCBData);
	}

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}

	protected override void ProcessWWWError(WWW www)
	{
		MessageAcceptCBData messageAcceptCBData = new MessageAcceptCBData();
		messageAcceptCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(messageAcceptCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		MessageAcceptCBData messageAcceptCBData = new MessageAcceptCBData();
		messageAcceptCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(messageAcceptCBData);
	}
}
