/*
 * Sends a power-up package purchase, adding the common parameters and then item id, user, price
 * type, price and item count. The reply is handled as in the single power-up purchase. A null
 * parse or an unmapped non-zero code ends in the server-error callback. Code 0 and codes 208, 209
 * and 223 update DataManager and call m_CallBack with the code and a message. The network manager
 * turns transport failures into a result, which also reaches the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWWbuy_powerup_package : WWWProtocolBase
{
	public string m_user_id;
	public int m_price_type;
	public int m_price;
	public int m_item_count;
    public int m_item_id;
    public Buy_powerup_packageCallBack m_CallBack;
	
	public WWWbuy_powerup_package()
    {
    }
    
    protected override void Awake()
    {
		base.Awake();

		setCategory("buy_powerup_package#");
    }

    protected override WWWForm MakeSendingPacket()
    {
		makeCommomParameter();
		
        addParam("item_id", m_item_id);
		addParam("user_id", m_user_id);
		addParam("price_type", m_price_type);
		addParam("price", m_price);
		addParam("item_count", m_item_count);
		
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
		
		Buy_powerup_packageCBData cbData;
        cbData = new Buy_powerup_packageCBData();

        cbData.Result.Code = JsonUtil.GetIntValue(resultCodeDict, "code");
        // Prefixing with an empty string keeps the message non-null when msg is missing.
        cbData.Result.Message = "" + JsonUtil.GetStringValue(resultCodeDict, "msg");
		
		if(cbData.Result.Code == 208)
		{
			cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
		}
		else if(cbData.Result.Code == 209)
		{
			cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
		}
		else if(cbData.Result.Code == 223)
		{
			cbData.Result.Message = "보유 가능한 아이템 수를 초과하여 구매하실 수 없습니다.";
		}
		else if(cbData.Result.Code != 0)
		{
			ProcessServerError(cbData.Result);
			return;
		}
		
		// Only code 0 and the mapped codes get here, so other failures skip this extraction.
		ExtractCommonData(dataDict);
		
		//callback
		m_CallBack(cbData);
    }
	
	void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}

	protected override void ProcessWWWError(WWW www)
    {
        Buy_powerup_packageCBData cbData;
        cbData = new Buy_powerup_packageCBData();

        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        //callback
        m_CallBack(cbData);
    }
	
	void ProcessServerError(CommonCBData commonCBData)
    {
		Buy_powerup_packageCBData cbData;
        cbData = new Buy_powerup_packageCBData();

        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        //callback
        m_CallBack(cbData);
    }
}
