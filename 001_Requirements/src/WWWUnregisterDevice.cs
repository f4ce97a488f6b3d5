/*
 * GET request that unregisters the device and forwards the parsed code and msg to m_CallBack.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWUnregisterDevice : WWWGETProtocolBase
{
	public UnregisterDeviceCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void ProcessResponse(WWW www)
	{
		Dictionary<string, object> dictionary = JsonUtil.JsonDeserialize(www.text);
		// The raw reply is logged before parsing, including bodies that then fail to parse.
		Debug.Log("ProcessResponse www.text :" + www.text);
		if (dictionary == null)
		{
			ProcessServerError(default(CommonCBData));
			return;
		}
		Dictionary<string, object> dataDict = DataManager.Inst.DoJsonDeserializeResult(dictionary);
		UnregisterDeviceCBData unregisterDeviceCBData = new UnregisterDeviceCBData();
		// Every parsed reply reaches m_CallBack as is, nonzero codes included; only a body that
		// does not parse goes through ProcessServerError, so callers must check Result.Code
		// themselves.
		unregisterDeviceCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		unregisterDeviceCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		m_CallBack(unregisterDeviceCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		UnregisterDeviceCBData unregisterDeviceCBData = new UnregisterDeviceCBData();
		unregisterDeviceCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(unregisterDeviceCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		UnregisterDeviceCBData unregisterDeviceCBData = new UnregisterDeviceCBData();
		unregisterDeviceCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(unregisterDeviceCBData);
	}
}
