/*
 * Requests the number of new messages for m_user_id and stores message_new_count from the reply in
 * DataManager's player data before calling m_CallBack. Unlike its sibling requests, it adds the
 * common parameters once in Awake rather than when the packet is built, so only user_id is added
 * on each send. Nonzero codes and unparseable bodies go to ProcessServerError and leave the stored
 * count unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWMessage_new_count : WWWProtocolBase
{
	public string m_user_id;

	public MessageNew_countCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		// The common parameters enter the form here, before the category is set, rather than in
		// MakeSendingPacket.
		makeCommomParameter();
		setCategory("message_new_count#");
	}

	protected override WWWForm MakeSendingPacket()
	{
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
		MessageNew_countCBData messageNew_countCBData = new MessageNew_countCBData();
		messageNew_countCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		messageNew_countCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		if (messageNew_countCBData.Result.Code != 0)
		{
			ProcessServerError(messageNew_countCBData.Result);
			return;
		}
		DataManager.Inst.PlayerData.GiftMessageCount = JsonUtil.GetIntValue(dictionary, "message_new_count");
		m_CallBack(messageNew_countCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		MessageNew_countCBData messageNew_countCBData = new MessageNew_countCBData();
		messageNew_countCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(messageNew_countCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		MessageNew_countCBData messageNew_countCBData = new MessageNew_countCBData();
		messageNew_countCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(messageNew_countCBData);
	}
}
