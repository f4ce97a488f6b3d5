/*
 * Sends the end of a play session. The free-form m_data is serialized to JSON and encoded before
 * it is sent. On a successful reply it stores optional review info on the player data, shows an
 * optional notice popup and applies common data. Then it calls m_CallBack. Error codes skip all of
 * that and go to the error path.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWEnd_playing : WWWProtocolBase
{

	public string m_user_id;
	/// <summary>
	/// Any object JsonUtil can serialize; it is sent only in encoded form under data.
	/// </summary>
	public object m_data;
    public string m_item_ids;

    public EndPlayingCallBack m_CallBack;

	public WWWEnd_playing() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();

        setCategory("end_playing#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();

		addParam("user_id",	m_user_id);

		// The JSON text is encoded together with m_ts from the base class, and only the encoded
		// string goes into the form.
		string data = JsonUtil.JsonSerialize(m_data);


		data = Global.Inst.Encode(data, m_ts);


		addParam("data", data );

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

		EndPlayingCBData cbData = new EndPlayingCBData();
		cbData.Result.Code    = JsonUtil.GetIntValue( resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue( resultDict, "msg");

		if (cbData.Result.Code == 0)
		{
			// The review object is turned into a string-keyed dictionary by serializing it and
			// parsing it again.
			if(dict.ContainsKey("review"))
			{
				object review = null;
				dict.TryGetValue("review", out review);
				string reviewJSON = JsonUtil.JsonSerialize(review);
				Dictionary<string,object> reviewDic = JsonUtil.JsonDeserialize(reviewJSON);
				
				string msg = JsonUtil.GetStringValue(reviewDic, "message");
				// ReviewText and ReviewURL are overwritten only when the message is not empty, so
				// an empty message keeps the earlier values.
				if(msg != string.Empty)
				{
					DataManager.Inst.PlayerData.ReviewText = msg;
					string market = JsonUtil.GetStringValue(reviewDic, "market");
					DataManager.Inst.PlayerData.ReviewURL = market;
				}
			}
			if(dict.ContainsKey("notice_message"))
			{
				string str = JsonUtil.GetStringValue(dict, "notice_message");
				// The notice is shown at once in an alert popup, before m_CallBack runs.
				AlertPopup ap = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				ap.SetMessageText(str);
			}

			ExtractCommonData(dict);
		}
		else
		{
			// Non-zero codes skip review, notice and common data handling.
			ProcessServerError(cbData.Result);
			return;
		}
		
		m_CallBack(cbData);
    }
	
    protected override void ProcessWWWError(WWW www)
    {
        EndPlayingCBData cbData = new EndPlayingCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        EndPlayingCBData cbData = new EndPlayingCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}
}
