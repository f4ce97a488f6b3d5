/*
 * Sends a message of type m_msg_type from m_user_id to m_friend_id under "send_message#" and
 * reports the outcome as a SendGiftCBData. The reply's notice_message and timing values from the
 * local setup data are put on the result before the code is examined. NO_TIME, NO_USER, NO_COUNT
 * and BLOCKED_USER each get a fixed Korean message and still reach m_CallBack. Code 0 reaches it
 * unchanged, and other nonzero codes or unparseable bodies go through ProcessServerError. Unlike
 * similar requests, success here loads no data into DataManager.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWSend_message : WWWProtocolBase
{
	public string m_user_id;

	public string m_friend_id;

	public int m_msg_type;

	public SendGiftCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("send_message#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		addParam("friend_id", m_friend_id);
		addParam("msg_type", m_msg_type);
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
		SendGiftCBData sendGiftCBData = new SendGiftCBData();
		sendGiftCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		sendGiftCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		if (dictionary.ContainsKey("notice_message"))
		{
			sendGiftCBData.notice_message = string.Empty + JsonUtil.GetStringValue(dictionary, "notice_message");
		}
		// GiftResetTime comes from the setup_data already held locally, not from this reply.
		sendGiftCBData.GiftResetTime = DataManager.Inst.PlayerData.setup_data.message_interval_time;
		sendGiftCBData.GiftLeftCount = DataManager.Inst.PlayerData.setup_data.message_interval_time;
		if (dictionary == null)
		{
			ProcessServerError(sendGiftCBData.Result);
			return;
		}
		if (sendGiftCBData.Result.Code == SendGiftCBData.NO_TIME)
		{
			sendGiftCBData.Result.Message = "네트워크 연결이 불안정합니다.\n연결상태를 확인해주세요.";
			// Only NO_TIME reads message_remain_time; in every other case GiftRemainTime keeps its
			// default.
			sendGiftCBData.GiftRemainTime = JsonUtil.GetIntValue(dictionary, "message_remain_time");
		}
		else if (sendGiftCBData.Result.Code == SendGiftCBData.NO_USER)
		{
			sendGiftCBData.Result.Message = "존재하지 않는 사용자입니다.확인 후 다시 시도해주세요.";
		}
		else if (sendGiftCBData.Result.Code == SendGiftCBData.NO_COUNT)
		{
			sendGiftCBData.Result.Message = "하루에 보낼 수 있는 메시지 수를 초과하셨네요.내일 다시 보내주세요";
		}
		else if (sendGiftCBData.Result.Code == SendGiftCBData.BLOCKED_USER)
		{
			sendGiftCBData.Result.Message = "네트워크 연결이 불안정합니다.\n연결상태를 확인해주세요.";
		}
		else
		{
			if (sendGiftCBData.Result.Code != 0)
			{
				// ProcessServerError builds a new SendGiftCBData, so the notice_message and timing
				// fields set above are not passed on.
				ProcessServerError(sendGiftCBData.Result);
				return;
			}
		}
		m_CallBack(sendGiftCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		SendGiftCBData sendGiftCBData = new SendGiftCBData();
		sendGiftCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(sendGiftCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		SendGiftCBData sendGiftCBData = new SendGiftCBData();
		sendGiftCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(sendGiftCBData);
	}
}
