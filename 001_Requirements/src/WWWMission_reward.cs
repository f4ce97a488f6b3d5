/*
 * Claims a mission reward: the form carries the common parameters, user_id, mission_id, item_id
 * and item_count under "mission_reward#". On code 0 every data subject in the reply is reloaded
 * into DataManager, and then m_CallBack receives the MissionRewardCBData. ALREADY_CLAIMED_MISSION
 * reaches the callback with a fixed Korean message and no data reload. Any other nonzero code, or
 * a body that does not parse, is routed through ProcessServerError.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWMission_reward : WWWProtocolBase
{
	public string m_user_id;

	public int m_mission_id;

	public int m_item_id;

	public int m_item_count;

	public MissionRewardCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("mission_reward#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		addParam("mission_id", m_mission_id);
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
		MissionRewardCBData missionRewardCBData = new MissionRewardCBData();
		missionRewardCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		missionRewardCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		// The already-claimed case is checked before the generic nonzero test, so it reaches the
		// caller as a normal result with its own text instead of as a server error.
		if (missionRewardCBData.Result.Code == MissionRewardCBData.ALREADY_CLAIMED_MISSION)
		{
			missionRewardCBData.Result.Message = "이미 보상을 받은 미션입니다.";
		}
		else
		{
			if (missionRewardCBData.Result.Code != 0)
			{
				ProcessServerError(missionRewardCBData.Result);
				return;
			}
			ExtractCommonData(dictionary);
		}
		m_CallBack(missionRewardCBData);
	}

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		MissionRewardCBData missionRewardCBData = new MissionRewardCBData();
		missionRewardCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(missionRewardCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		MissionRewardCBData missionRewardCBData = new MissionRewardCBData();
		missionRewardCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(missionRewardCBData);
	}
}
