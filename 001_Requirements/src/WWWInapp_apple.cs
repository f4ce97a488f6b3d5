/*
 * Sends a store purchase or restore for verification, with the receipt, product and item details.
 * Unlike the buy requests, the response does not branch on the result code. Every reply that
 * parses applies common data and reaches m_CallBack with the code, a message and an optional
 * product ID. Only unparsable replies and transport failures use the m_NetworkMgr error handlers.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWInapp_apple : WWWProtocolBase
{

    public string   m_user_id;
    public string   m_product_id;
	public int 		m_item_id;
	public int 		m_item_count;
    public string   m_receipt;
    /// <summary>
    /// Sent as restore together with the purchase details.
    /// </summary>
    public int      m_restore;

    public BuyAppleInAppItemCallBack m_CallBack;

    public WWWInapp_apple()
        : base()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        setCategory("inapp_apple#");
    }

    protected override WWWForm MakeSendingPacket()
    {
		makeCommomParameter();

		addParam("user_id", m_user_id);
        addParam("product_id", m_product_id);
		addParam("item_id", m_item_id);
		addParam("item_count", m_item_count);
		addParam("receipt", m_receipt);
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


        BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(resultDict, "code");
        cbData.Result.Message = "" + JsonUtil.GetStringValue(resultDict, "msg");
        // The server msg is always replaced, with notice_message when present and otherwise with
        // an empty string. So callers see only the notice text.
        if (dict.ContainsKey("notice_message"))
        {
            string noticeMessage = JsonUtil.GetStringValue(dict, "notice_message");
            cbData.Result.Message = noticeMessage;
        }
        else
        {
            cbData.Result.Message = string.Empty;
        }

		// ProductID is set only when the reply has product_id; otherwise it keeps the default of
		// BuyAppleInAppItemCBData.
		if (dict.ContainsKey("product_id"))
		{
            cbData.ProductID = "" + JsonUtil.GetStringValue(dict, "product_id");
            Debug.Log("inapp_apple cbData.ProductID : " + cbData.ProductID);
		}

        // Runs for any code, including non-zero ones, so the callback must check Result.Code.
        ExtractCommonData(dict);

        m_CallBack(cbData);
    }

    private void ExtractCommonData(Dictionary<string, object> dataDict)
    {
        DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

    protected override void ProcessWWWError(WWW www)
    {
        BuyAppleInAppItemCBData cbData = new BuyAppleInAppItemCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }
}
