/*
 * Sends a store purchase or restore with its transaction ID, signed data and the restore and
 * iapdev flags. The parsed reply is reported through m_CallBack as BuyTstoreInAppItemCBData. The
 * result code is not branched on. Every reply that parses applies common data and calls back,
 * while unparsable replies and transport failures use the m_NetworkMgr error handlers.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWInapp_tstore : WWWProtocolBase
{

	public string   m_user_id;
    public string   m_product_id;
	public int 		m_item_id;
	public int 		m_item_count;
    public string   m_tstore_txid;
    public string   m_tstore_signdata;
    public int      m_restore;
    public int      m_iapdev;
    public BuyTstoreInAppItemCallBack m_CallBack;

    public WWWInapp_tstore()
        : base()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        setCategory("inapp_tstore#");
    }

    protected override WWWForm MakeSendingPacket()
    {
		makeCommomParameter();

		addParam("user_id",m_user_id);
        addParam("product_id", m_product_id);
		addParam("item_id", m_item_id);
		addParam("item_count", m_item_count);
        addParam("tstore_txid", m_tstore_txid);
        addParam("tstore_signdata",m_tstore_signdata);
        addParam("restore", m_restore);
        addParam("iapdev", m_iapdev);

        return _form;
    }

    protected override void ProcessResponse(WWW www)
    {
        // The raw reply is logged before parsing, so replies that fail to parse also show up in
        // the log.
        Debug.Log("inapp_tstore result : " + www.text);
        Dictionary<string, object> dict = JsonUtil.JsonDeserialize(www.text);
        if (dict == null)
        {
            ProcessServerError(new CommonCBData());
            return;
        }

        Dictionary<string, object> resultDict = DataManager.Inst.DoJsonDeserializeResult(dict);

        BuyTstoreInAppItemCBData cbData = new BuyTstoreInAppItemCBData();
        cbData.Result.Code = JsonUtil.GetIntValue(resultDict, "code");
        cbData.Result.Message = "" + JsonUtil.GetStringValue(resultDict, "msg");
        // The server msg is dropped: notice_message is used when present, otherwise an empty
        // string.
        if (dict.ContainsKey("notice_message"))
        {
            string noticeMessage = JsonUtil.GetStringValue(dict, "notice_message");
            cbData.Result.Message = noticeMessage;
        }
        else
        {
            cbData.Result.Message = string.Empty;
        }

        // Runs for every parsed code, non-zero included, so the caller must check Result.Code
        // itself.
        ExtractCommonData(dict);

        m_CallBack(cbData);
    }

    private void ExtractCommonData(Dictionary<string, object> dataDict)
    {
        DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        BuyTstoreInAppItemCBData cbData = new BuyTstoreInAppItemCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

    protected override void ProcessWWWError(WWW www)
    {
        BuyTstoreInAppItemCBData cbData = new BuyTstoreInAppItemCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

}
