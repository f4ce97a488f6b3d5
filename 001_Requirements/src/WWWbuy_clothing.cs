/*
 * Sends a clothing purchase request and reports the outcome through m_CallBack. Awake sets the
 * request category, and MakeSendingPacket adds user, price type, price and item id before the
 * common parameters. ProcessResponse parses the JSON reply and updates shared data through
 * DataManager. It then either forwards a failure to the network manager's server-error handling or
 * passes the result and an optional notice message to the callback. Transport failures also end in
 * the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWWbuy_clothing : WWWProtocolBase
{
	public string m_user_id;
	public int m_item_id;
	public int m_price_type;
	public int m_price;
	public buy_clothingCallBack m_CallBack;

	public WWWbuy_clothing()
    {
	}

    protected override void Awake()
    {
		base.Awake();
		setCategory("buy_clothing#");
    }

    protected override WWWForm MakeSendingPacket()
    {
		addParam("user_id", m_user_id);
		addParam("price_type", m_price_type);
		addParam("price", m_price);
		addParam("item_id", m_item_id);		
		
		makeCommomParameter();
		
		return _form;
    }

    protected override void ProcessResponse(WWW www)
    {
		var dataDict = JsonUtil.JsonDeserialize(www.text);
		
		if(dataDict == null)
		{
			ProcessServerError(new CommonCBData());
			return;
		}
		
		var resultCodeDict = DataManager.Inst.DoJsonDeserializeResult(dataDict);
		
		buy_clothingCBData cbData;
		cbData = new buy_clothingCBData();

		cbData.Result.Code = JsonUtil.GetIntValue(resultCodeDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue(resultCodeDict, "msg");
		
		// Codes 208, 209 and 207 get a local message in place of the server's msg. They are still
		// non-zero, so they take the server-error path below carrying that message.
		if(cbData.Result.Code == 208)
		{
			cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
		}
		else if(cbData.Result.Code == 209)
		{
			cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
		}
		else if(cbData.Result.Code == 207)
		{
			cbData.Result.Message = "이미 구매한 아이템입니다.";
		}
		
		// Shared data is extracted before the code check, so this runs for failed purchases too.
		ExtractCommonData(dataDict);
		
	    if (cbData.Result.Code != 0)
        {
			ProcessServerError(cbData.Result);
            return;
		}
		
		if(dataDict.ContainsKey("notice_message"))
		{
			cbData.notice_message = JsonUtil.GetStringValue(dataDict, "notice_message");
			Debug.Log("cbData.notice_message :" + cbData.notice_message);
		}
		
		//callback
		m_CallBack(cbData);
    }
	
	void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}
	
	void ProcessServerError(CommonCBData commonCBData)
    {
        buy_clothingCBData cbData;
        cbData = new buy_clothingCBData();

        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        //callback
        m_CallBack(cbData);
    }

	protected override void ProcessWWWError(WWW www)
    {
		buy_clothingCBData cbData;
        cbData = new buy_clothingCBData();

        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        //callback
        m_CallBack(cbData);
    }
}
