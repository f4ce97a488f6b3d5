/*
 * Sends a store purchase or restore with its signature and signed data, and reports the reply
 * through m_CallBack as BuyGoogleInAppItemCBData. The result code is not branched on. Every reply
 * that parses applies common data and reaches the callback. Unparsable replies and transport
 * failures go through the m_NetworkMgr error handlers instead.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWInapp_google : WWWProtocolBase
{
	public string   m_user_id;
    public string   m_product_id;
	public int 		m_item_id;
	public int 		m_item_count;
	public string 	m_signature;
	public string 	m_signed_data;
    public int      m_restore;
    public BuyGoogleInAppItemCallBack m_CallBack;

    public WWWInapp_google()
        : base()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        setCategory("inapp_google#");
    }

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();

		addParam("user_id",m_user_id);
        addParam("product_id", m_product_id);
		addParam("item_id", m_item_id);
		addParam("item_count", m_item_count);
		addParam("signature", m_signature);
		addParam("signed_data", m_signed_data);
        addParam("restore", m_restore);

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


		BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
		cbData.Result.Code    = JsonUtil.GetIntValue( resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue( resultDict, "msg");
		// The server msg is discarded: the message becomes notice_message when present, or else an
		// empty string.
		if (dict.ContainsKey("notice_message"))
		{
			string noticeMessage = JsonUtil.GetStringValue(dict, "notice_message");
			cbData.Result.Message = noticeMessage;
		} 
		else
		{
			cbData.Result.Message = string.Empty;
		}
		
		// Common data and the callback run for every parsed reply, so non-zero codes also reach
		// m_CallBack and the caller must check Result.Code.
		ExtractCommonData(dict);

		m_CallBack(cbData);
    }

    private void ExtractCommonData(Dictionary<string, object> dataDict)
    {
        DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
		BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

    protected override void ProcessWWWError(WWW www)
    {
		BuyGoogleInAppItemCBData cbData = new BuyGoogleInAppItemCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }
}
