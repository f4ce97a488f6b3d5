/*
 * Sends a buy_level_skip request with the user id, price type, price and level, and reports the
 * reply to m_CallBack as a BuyLevel_skipCBData. The request fields carry no m_ prefix, unlike
 * m_CallBack, and must be set before SendRequest reads them.
 */
using System.Collections.Generic;
using UnityEngine;

public class WWWBuy_level_skip : WWWProtocolBase
{
	public string user_id;
	public int price_type;
	public int price;
	public int level;
	public BuyLevel_skipCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("buy_level_skip#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		// Adds the ts and os values ahead of the request's own fields.
		makeCommomParameter();
		addParam("user_id", user_id);
		addParam("price_type", price_type);
		addParam("price", price);
		addParam("level", level);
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

		BuyLevel_skipCBData cbData = new BuyLevel_skipCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue(resultDict, "msg");

		// 208 and 209 are the only nonzero codes that still apply the reply and reach the callback
		// with Code unchanged, carrying a fixed prompt as the message.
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
		BuyLevel_skipCBData cbData = new BuyLevel_skipCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(cbData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		BuyLevel_skipCBData cbData = new BuyLevel_skipCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(cbData);
	}
}
