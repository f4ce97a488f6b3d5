/*
 * Sends a begin_playing request with the user id, used item ids, character id and trial value, and
 * turns the JSON reply into a BeginPlayingCBData for m_CallBack. The base class posts the form and
 * waits up to its timeout. It then calls ProcessResponse or ProcessWWWError and removes this
 * component, so one instance serves one request.
 */
using System.Collections.Generic;
using UnityEngine;

public class WWWBegin_playing : WWWProtocolBase
{
	public string m_user_id;
	public string m_item_ids;
	public int m_character_id;
	public int m_trial;
	public BeginPlayingCallBack m_CallBack;

	protected override void Awake()
	{
		// Runs first because it creates the form that makeCommomParameter and addParam then fill.
		base.Awake();
		setCategory("begin_playing#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		addParam("use_items", m_item_ids);
		addParam("character_id", m_character_id);
		addParam("trial", m_trial);
		return _form;
	}

	protected override void ProcessResponse(WWW www)
	{
		Dictionary<string, object> dict = JsonUtil.JsonDeserialize(www.text);
		if (dict == null)
		{
			ProcessServerError(new CommonCBData());
			return;
		}

		Dictionary<string, object> resultDict = DataManager.Inst.DoJsonDeserializeResult(dict);

		BeginPlayingCBData cbData = new BeginPlayingCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue(resultDict, "msg");

		// Any nonzero code goes to the error path, where Result is replaced by the network
		// manager's version.
		if (cbData.Result.Code != 0)
		{
			ProcessServerError(cbData.Result);
			return;
		}

		// Applied before the callback, so the callback already sees the updated data.
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dict);
		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		BeginPlayingCBData cbData = new BeginPlayingCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(cbData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		BeginPlayingCBData cbData = new BeginPlayingCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(cbData);
	}
}
