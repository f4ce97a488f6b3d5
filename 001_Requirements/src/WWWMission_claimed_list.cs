/*
 * Fetches the ids of missions that m_user_id has already claimed and replaces
 * DataManager.Inst.m_mission_claimed_list with them. On code 0 the array is rebuilt before
 * m_CallBack runs. Nonzero codes and unparseable bodies go to ProcessServerError, which notifies
 * the callback with the network manager's result and leaves the array untouched.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWMission_claimed_list : WWWProtocolBase
{
	public string m_user_id;

	public MissionClaimed_listCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("mission_claimed_list#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		addParam("user_id", m_user_id);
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
		MissionClaimed_listCBData missionClaimed_listCBData = new MissionClaimed_listCBData();
		missionClaimed_listCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		missionClaimed_listCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		if (missionClaimed_listCBData.Result.Code == 0)
		{
			ExtractCommonData(dictionary);
		}
		else
		{
			ProcessServerError(missionClaimed_listCBData.Result);
			return;
		}
		m_CallBack(missionClaimed_listCBData);
	}

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		List<object> listValue = JsonUtil.GetListValue(dataDict, "mission_claimed_list");
		// A new array sized to the list replaces the old one, so an empty list yields a
		// zero-length array rather than keeping earlier entries.
		DataManager.Inst.m_mission_claimed_list = new int[listValue.Count];
		for (int i = 0; i < listValue.Count; i++)
		{
			// Each element is serialized back to JSON text and parsed as an int: a numeric element
			// 7 becomes "7" and then 7.
			DataManager.Inst.m_mission_claimed_list[i] = int.Parse(JsonUtil.JsonSerialize(listValue[i]));
		}
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		MissionClaimed_listCBData missionClaimed_listCBData = new MissionClaimed_listCBData();
		missionClaimed_listCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(missionClaimed_listCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		MissionClaimed_listCBData missionClaimed_listCBData = new MissionClaimed_listCBData();
		missionClaimed_listCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(missionClaimed_listCBData);
	}
}
