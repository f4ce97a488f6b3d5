/*
 * Sends a revival purchase with price type, price and level, and reports the parsed result through
 * m_CallBack as BuyRevivalCBData. Here the request fields are added before makeCommomParameter
 * rather than after it. The common data block of a reply is applied on every reply that parses,
 * whether or not the code is an error.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWBuy_revival : WWWProtocolBase
{

	public string m_user_id;
    public int m_price_type;
	public int m_price;
	public int m_level;
    public BuyRevivalCallBack m_CallBack;

	public WWWBuy_revival() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		setCategory("buy_revival#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		addParam("user_id",m_user_id);
		addParam("price_type", m_price_type);
		addParam("price", m_price );
		addParam("level", m_level );
		makeCommomParameter();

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

		BuyRevivalCBData cbData = new BuyRevivalCBData();
		cbData.Result.Code    = JsonUtil.GetIntValue(resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue(resultDict, "msg");

        // 208 and 209 reach m_CallBack with their non-zero code and a fixed localized message in
        // place of msg.
        if (cbData.Result.Code == 208)
        {
            cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
        }
        else if (cbData.Result.Code == 209)
        {
            cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
        }
        else if (cbData.Result.Code != 0)
		{
            ExtractCommonData(dict);
            ProcessServerError(cbData.Result);
			return;
		}

        // This line is reached for code 0, 208 and 209.
        ExtractCommonData(dict);
        m_CallBack(cbData);
    }
	
    protected override void ProcessWWWError(WWW www)
    {
        BuyRevivalCBData cbData = new BuyRevivalCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);
        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        BuyRevivalCBData cbData = new BuyRevivalCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
        m_CallBack(cbData);
    }

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}
}
