/*
 * Sends a block_message request with the user id and the block value, and reports the parsed reply
 * to m_CallBack as a BlockMessageCBData. Every outcome invokes the callback exactly once, so it
 * must be set before SendRequest: success, an unparseable body, a nonzero code, or a transport
 * error or timeout.
 */
using System.Collections.Generic;
using UnityEngine;

public class WWWBlock_message : WWWProtocolBase
{
	public string m_user_id;
	public int m_block;
	public BlockMessageCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("block_message#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		addParam("block", m_block);
		return _form;
	}

	protected override void ProcessResponse(WWW www)
	{
		Dictionary<string, object> dict = JsonUtil.JsonDeserialize(www.text);
		if (dict == null)
		{
			// A body that does not parse to a dictionary is treated as a server error with an
			// empty CommonCBData.
			ProcessServerError(new CommonCBData());
			return;
		}

		Dictionary<string, object> resultDict = DataManager.Inst.DoJsonDeserializeResult(dict);

		BlockMessageCBData cbData = new BlockMessageCBData();
		cbData.Result.Code = JsonUtil.GetIntValue(resultDict, "code");
		// Concatenating with "" turns a null msg into an empty string.
		cbData.Result.Message = "" + JsonUtil.GetStringValue(resultDict, "msg");

		if (cbData.Result.Code != 0)
		{
			ProcessServerError(cbData.Result);
			return;
		}

		DataManager.Inst.DoJsonDeserializeFromAllSubject(dict);
		m_CallBack(cbData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		BlockMessageCBData cbData = new BlockMessageCBData();
		cbData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(cbData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		BlockMessageCBData cbData = new BlockMessageCBData();
		cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(cbData);
	}
}
