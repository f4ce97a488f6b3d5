/*
 * Sends the ids of the clothing a user should wear and reports the result through m_CallBack.
 * MakeSendingPacket adds user_id and clothing_ids before the common parameters. ProcessResponse
 * parses the reply and updates shared data through DataManager. Any non-zero code goes to the
 * network manager's server-error handling, which also ends in the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWWwear_clothing : WWWProtocolBase
{
	public string m_user_id;
	public string m_clothing_ids;
	public WearClothingCallBack m_CallBack;
	
	public WWWwear_clothing()
    {
	}
	
    protected override void Awake()
    {
		base.Awake();
		setCategory("wear_clothing#");
    }

    protected override WWWForm MakeSendingPacket()
    {
        addParam("user_id", m_user_id);
        addParam("clothing_ids", m_clothing_ids);
		
		makeCommomParameter();
		
		return _form;
    }

    protected override void ProcessResponse(WWW www)
    {		
		var dataDict = JsonUtil.JsonDeserialize(www.text);
		// An unparseable reply is reported as a server error with an empty CommonCBData.
		if(dataDict == null)
		{
			ProcessServerError(new CommonCBData());
			return;
		}
		
		var resultCodeDict = DataManager.Inst.DoJsonDeserializeResult(dataDict);
		
		WearClothingCBData cbData;
        cbData = new WearClothingCBData();

        cbData.Result.Code = JsonUtil.GetIntValue(resultCodeDict, "code");
        cbData.Result.Message = "" + JsonUtil.GetStringValue(resultCodeDict, "msg");
		
		// Extraction runs before the code check, so shared data is updated even when the wear
		// request fails.
		ExtractCommonData(dataDict);
		
	    if (cbData.Result.Code != 0)
        {
			ProcessServerError(cbData.Result);
			return;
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
        WearClothingCBData cbData;
        cbData = new WearClothingCBData();

        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        //callback
        m_CallBack(cbData);
    }

	protected override void ProcessWWWError(WWW www)
    {
		WearClothingCBData cbData;
        cbData = new WearClothingCBData();

        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        //callback
        m_CallBack(cbData);
    }
}
