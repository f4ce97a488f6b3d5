/*
 * Tells the server that the user did a review, sending only user_id with the common parameters.
 * The reply can carry a notice_message, and this is stored on the player data before the result
 * code is checked. Each branch then ends in one m_CallBack call. The common data block is applied
 * for every reply that parses.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWDid_review : WWWProtocolBase
{

	public string  m_user_id;
    public DidReviewCallBack m_CallBack;

    public WWWDid_review() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();

        setCategory("did_review#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);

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

        // A notice_message marks the review reward and keeps its text on PlayerData, whether the
        // code is zero or not.
        if (dict.ContainsKey("notice_message"))
        {
            string noticeMessage = JsonUtil.GetStringValue(dict, "notice_message");
            DataManager.Inst.PlayerData.ReviewRewarded = true;
            DataManager.Inst.PlayerData.ReviewRewardText = noticeMessage;
        }

		Dictionary<string, object> resultDict = DataManager.Inst.DoJsonDeserializeResult(dict);
		DidReviewCBData cbData = new DidReviewCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue( resultDict, "msg");
        // On a non-zero code the error callback runs first and the common data is applied after
        // it. On code 0 the data is applied before m_CallBack.
        if (cbData.Result.Code != 0)
		{
			ProcessServerError(cbData.Result);
            ExtractCommonData(dict);
			return;
		}     
        else
        {
            ExtractCommonData(dict);
        }

		m_CallBack(cbData);
    }
	
    protected override void ProcessWWWError(WWW www)
    {
        DidReviewCBData cbData = new DidReviewCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        DidReviewCBData cbData = new DidReviewCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}
}
