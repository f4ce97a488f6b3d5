/*
 * Sends a mystery-item purchase to the server and turns the JSON reply into a BuyMysteryCBData for
 * m_CallBack. The base class drives the flow: Awake sets the request category, MakeSendingPacket
 * fills the shared _form from the public fields, and the base then calls ProcessResponse or
 * ProcessWWWError. The public fields must be set before the request is built. Each branch ends in
 * one call to m_CallBack, either directly or through ProcessServerError.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWBuy_mystery : WWWProtocolBase
{

	public string m_user_id;
    public int m_price_type;
	public int m_price;
	public int m_item_id;
	public BuyMysteryCallBack	m_CallBack;

	public WWWBuy_mystery() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		setCategory("buy_mystery#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		// Common parameters go into _form first, then the fields for this request.
		makeCommomParameter();

		addParam("user_id",m_user_id);
        addParam("price_type", m_price_type);
		addParam("price", m_price );
		addParam("item_id", m_item_id );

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

		// The result block is read through DataManager, and its code and msg choose the branch
		// below.
		Dictionary<string, object> resultDict = DataManager.Inst.DoJsonDeserializeResult(dict);

		BuyMysteryCBData cbData = new BuyMysteryCBData();
		cbData.Result.Code    = JsonUtil.GetIntValue( resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue( resultDict, "msg");


        // Codes 208, 209 and 226 keep their non-zero code but still reach m_CallBack, with the
        // server msg replaced by a fixed localized text. The caller must therefore check
        // Result.Code. These codes leave pickItems unset.
        if (cbData.Result.Code == 208)
        {
            cbData.Result.Message = "눈꽃이 부족합니다.\n충전하시겠어요?";
        }
        else if (cbData.Result.Code == 209)
        {
            cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
        }
        else if (cbData.Result.Code == 226)
        {
            cbData.Result.Message = "펭귄알이 부족합니다. \n게임 플레이를 통해 모아보세요.";
        }
        else if (cbData.Result.Code == 0)
        {
            // On code 0, pick_items becomes an array of the same length, and each element is cast
            // to a dictionary. For example, a list of two picks fills pickItems[0] and
            // pickItems[1] with their item_id, item_name and item_count.
            List<object> pickList = JsonUtil.GetListValue(dict, "pick_items");
            cbData.pickItems = new pickItem[pickList.Count];
            Dictionary<string, object> loginDataDict = null;
            int item_count = pickList.Count;

            for (int i = 0; i < item_count; i++)
            {
                loginDataDict = (Dictionary<string, object>)pickList[i];
                cbData.pickItems[i].item_id = JsonUtil.GetIntValue(loginDataDict, "item_id");
                cbData.pickItems[i].item_name = JsonUtil.GetStringValue(loginDataDict, "item_name");
                cbData.pickItems[i].item_count = JsonUtil.GetIntValue(loginDataDict, "item_count");
            }
        }
        else
        {
            // Any other non-zero code takes the generic server-error path and skips the common
            // data update.
            ProcessServerError(cbData.Result);
            return;
        }
		// Common data is applied only for the codes handled above, and before the caller is
		// notified.
		ExtractCommonData(dict);

		m_CallBack(cbData);
	}

    private void ExtractCommonData(Dictionary<string, object> dataDict)
    {
        DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
    }

    protected override void ProcessWWWError(WWW www)
    {
        BuyMysteryCBData cbData = new BuyMysteryCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);
        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        BuyMysteryCBData cbData = new BuyMysteryCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
        m_CallBack(cbData);
    }

}
