/*
 * Sends an upgrade purchase (price type, price, item and level) and passes the parsed reply to
 * m_CallBack as BuyUpgradeCBData. When the reply cannot be parsed, or the request fails in
 * transport, the shared error handlers on m_NetworkMgr run. Every reply that parses applies the
 * common data block, whatever its code.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWBuy_upgrade : WWWProtocolBase
{

	public string m_user_id;
	public int m_price_type;
	public int m_price;
	public int m_item_id;
	public int m_level;
    public BuyUpgradeCallBack m_CallBack;

	public WWWBuy_upgrade() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		setCategory("buy_upgrade#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();

		addParam("user_id",m_user_id);
		addParam("price_type", m_price_type);
		addParam("price", m_price );
		addParam("item_id", m_item_id );
		addParam("level", m_level );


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

		BuyUpgradeCBData cbData = new BuyUpgradeCBData();
		cbData.Result.Code    = JsonUtil.GetIntValue( resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue( resultDict, "msg");

        // Codes 208, 209, 215 and 216 are passed to m_CallBack with their non-zero code, and each
        // gets a fixed localized message. 215 and 216 share the same text, so the caller must tell
        // them apart by Result.Code.
        if (cbData.Result.Code == 208)
        {
            cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
        }
        else if (cbData.Result.Code == 209)
        {
            cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
        }
        else if (cbData.Result.Code == 215)
        {
            cbData.Result.Message = "네트워크 연결이 불안정합니다.\n연결상태를 확인해주세요.";
        }
        else if (cbData.Result.Code == 216)
        {
            cbData.Result.Message = "네트워크 연결이 불안정합니다.\n연결상태를 확인해주세요.";
        }
        else if (cbData.Result.Code != 0)
		{
            ExtractCommonData(dict);
            ProcessServerError(cbData.Result);
			return;
		}

        // Reached for code 0 and for the four codes handled above.
        ExtractCommonData(dict);
		m_CallBack(cbData);
    }

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}

    protected override void ProcessWWWError(WWW www)
    {
        BuyUpgradeCBData cbData = new BuyUpgradeCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);
        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        BuyUpgradeCBData cbData = new BuyUpgradeCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
        m_CallBack(cbData);
    }
}
