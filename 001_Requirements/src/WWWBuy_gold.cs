/*
 * Sends a buy_gold request with the user id, price type, price, item id and item count, and
 * reports the reply to m_CallBack as a BuyGoldCBData. The base class times the request out after
 * m_RequestTimeout seconds and then calls ProcessWWWError, which also ends in the callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class WWWBuy_gold : WWWProtocolBase
{
	public string m_user_id;
	public int m_price_type;
	public int m_price;
	public int m_item_id;
	public int m_item_count;
	public BuyGoldCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("buy_gold#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		addParam("price_type", m_price_type);
		addParam("price", m_price);
		addParam("item_id", m_item_id);
		addParam("item_count", m_item_count);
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

		BuyGoldCBData cbData = new BuyGoldCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue(resultDict, "msg");

		// For 208 and 209 only the message changes to a fixed prompt. Control falls through to
		// applying the reply and calling back with that nonzero Code, unlike every other nonzero
		// code.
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
			ProcessServerError(cbData.Result);
			return;
		}

		DataManager.Inst.DoJsonDeserializeFromAllSubject(dict);
		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		BuyGoldCBData cbData = new BuyGoldCBData();
		// The network manager builds the whole Result from the failed request.
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(cbData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		BuyGoldCBData cbData = new BuyGoldCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(cbData);
	}
}
