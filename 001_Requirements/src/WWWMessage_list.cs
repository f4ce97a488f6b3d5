/*
 * Fetches the gift message list for m_PlayerData.ID and rebuilds m_PlayerData.GiftMessageDict from
 * the reply's message_list array. m_PlayerData must be set before sending, since both the form and
 * the parsing use it. Only code 0 reaches extraction and then m_CallBack. Any other code, or a
 * body that does not parse, goes through ProcessServerError, which also calls m_CallBack, so each
 * reply produces one callback.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWMessage_list : WWWProtocolBase
{
	public PlayerData m_PlayerData;

	public GiftMessageListCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("message_list#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		addParam("user_id", m_PlayerData.ID);
		makeCommomParameter();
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
		GiftMessageListCBData giftMessageListCBData = new GiftMessageListCBData();
		giftMessageListCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		giftMessageListCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		if (giftMessageListCBData.Result.Code == 0)
		{
			List<object> listValue = JsonUtil.GetListValue(dictionary, "message_list");
			ExtractMessageList(listValue);
		}
		else
		{
			ProcessServerError(giftMessageListCBData.Result);
			return;
		}
		m_CallBack(giftMessageListCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		GiftMessageListCBData giftMessageListCBData = new GiftMessageListCBData();
		giftMessageListCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(giftMessageListCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		GiftMessageListCBData giftMessageListCBData = new GiftMessageListCBData();
		giftMessageListCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(giftMessageListCBData);
	}

	private void ExtractMessageList(List<object> messageList)
	{
		// The dictionary is cleared first, so messages no longer on the server disappear; an empty
		// list leaves it empty and sets the count to 0.
		m_PlayerData.GiftMessageDict.Clear();
		Dictionary<string, object> dictionary = null;
		GiftMessageData giftMessageData = null;
		int i = 0;
		for (int count = messageList.Count; i < count; i++)
		{
			dictionary = (Dictionary<string, object>)messageList[i];
			giftMessageData = new GiftMessageData();
			giftMessageData.MessageID = JsonUtil.GetIntValue(dictionary, "id");
			giftMessageData.ReceiverID = JsonUtil.GetStringValue(dictionary, "receiver_id");
			giftMessageData.SenderID = JsonUtil.GetStringValue(dictionary, "sender_id");
			// item_id is read twice: once cast to GiftMessageType and once kept as the raw integer
			// in itemID.
			giftMessageData.GiftType = (GiftMessageType)JsonUtil.GetIntValue(dictionary, "item_id");
			giftMessageData.GiftCount = JsonUtil.GetIntValue(dictionary, "item_count");
			giftMessageData.Message = JsonUtil.GetStringValue(dictionary, "message");
			giftMessageData.itemID = JsonUtil.GetIntValue(dictionary, "item_id");
			// Keys are the message id as text, so id 42 becomes "42"; an id repeated within one
			// reply makes Dictionary.Add throw.
			m_PlayerData.GiftMessageDict.Add(string.Empty + giftMessageData.MessageID, giftMessageData);
		}
		// The count is written to DataManager.Inst.PlayerData, not to m_PlayerData.
		DataManager.Inst.PlayerData.GiftMessageCount = m_PlayerData.GiftMessageDict.Count;
	}
}
