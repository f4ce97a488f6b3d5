/*
 * Sends an invitation with an item from m_user_id to m_other_id, plus m_h_other_id, under
 * "send_invite#", and reports the outcome through a SendInviteCBData. Any notice_message in the
 * reply is copied onto the result whatever the code. On code 0, invitation_count and every data
 * subject are stored in DataManager. Four known failure codes get fixed Korean messages and still
 * reach m_CallBack, while other nonzero codes and unparseable bodies go to ProcessServerError.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWSend_invite : WWWProtocolBase
{
	public string m_user_id;

	public string m_other_id;

	public string m_h_other_id;

	public int m_item_id;

	public int m_item_count;

	public SendInviteCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("send_invite#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("h_other_id", m_h_other_id);
		addParam("user_id", m_user_id);
		addParam("other_id", m_other_id);
		addParam("item_id", m_item_id);
		addParam("item_count", m_item_count);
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
		SendInviteCBData sendInviteCBData = new SendInviteCBData();
		sendInviteCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		sendInviteCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		// This is read before the code check, so a notice arrives with successes and with the
		// known failures alike.
		if (dictionary.ContainsKey("notice_message"))
		{
			sendInviteCBData.notice_message = string.Empty + JsonUtil.GetStringValue(dictionary, "notice_message");
		}
		if (sendInviteCBData.Result.Code != 0)
		{
			if (sendInviteCBData.Result.Code == SendInviteCBData.NO_TIME)
			{
				Debug.LogWarning("cbData.Result.Code2: :" + sendInviteCBData.Result.Code);
				// For NO_TIME the remaining wait comes from invite_remain_time, and Message
				// becomes a composite format template with slots {0}, {1:00} and {2:00}; this
				// class does not format it.
				sendInviteCBData.InviteRemainTime = JsonUtil.GetIntValue(dictionary, "invite_remain_time");
				sendInviteCBData.Result.Message = "{0} 팽에게 메시지 전송은 {1:00}시간 {2:00} 분 후에 가능합니다. 잠시 후 다시 시도해주세요.";
			}
			else if (sendInviteCBData.Result.Code == SendInviteCBData.NO_COUNT)
			{
				sendInviteCBData.Result.Message = "초대메시지는 하루 20건까지 보내실 수 있어요. 내일 다시 보내주세요.";
			}
			else if (sendInviteCBData.Result.Code == SendInviteCBData.FAKEUSER)
			{
				sendInviteCBData.Result.Message = "초대할 수 없는 사용자입니다.";
			}
			else if (sendInviteCBData.Result.Code == SendInviteCBData.GAMEQUOTA)
			{
				sendInviteCBData.Result.Message = "펭귄 구출 대작전에서 보낼 수 있는 초대메시지 수가 초과되어 메시지 발송이 어려워요. 내일 다시 시도해주시겠어요?";
			}
			else
			{
				// ProcessServerError builds a fresh SendInviteCBData, so the notice_message read
				// above is not passed on for unknown codes.
				ProcessServerError(sendInviteCBData.Result);
				return;
			}
		}
		else
		{
			Debug.LogWarning("cbData.Result.Code1: :" + sendInviteCBData.Result.Code);
			ExtractCommonData(dictionary);
		}
		m_CallBack(sendInviteCBData);
	}

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		// invitation_count is stored on login_data before every subject in the reply is reloaded.
		DataManager.Inst.PlayerData.login_data.invitation_count = JsonUtil.GetIntValue(dataDict, "invitation_count");
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}

	protected override void ProcessWWWError(WWW www)
	{
		SendInviteCBData sendInviteCBData = new SendInviteCBData();
		sendInviteCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(sendInviteCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		SendInviteCBData sendInviteCBData = new SendInviteCBData();
		sendInviteCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(sendInviteCBData);
	}
}
