/*
 * Handles the version-check reply. The JSON is parsed into a VersionCheckCBData with the result
 * code and message, an optional use_norrodor flag, and an optional API prefix written to the
 * network manager. An update entry fills the update fields, stores the data as
 * DataManager.Inst.Notice and returns early with code 100. Otherwise, either the notice entry or a
 * set of emptied button fields is stored as the notice. Transport and server errors also end by
 * calling m_CallBack, and any exception while parsing reports code 99.
 */
using System;
using UnityEngine;

public class WWWVersionCheck : WWWGETProtocolBase
{
    public VersionCheckCallBack m_CallBack;

    public WWWVersionCheck()
    {
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void ProcessResponse(WWW www)
    {
        VersionCheckCBData cbData;
        cbData = new VersionCheckCBData();

        try
        {
            var dataDict = JsonUtil.JsonDeserialize(www.text);

            if (dataDict == null)
            {
                Debug.Log("dataDict null");
                // An unparseable reply goes through the network manager's server-error handling
                // with an empty CommonCBData, which makes its own callback, and then returns.
                ProcessServerError(new CommonCBData());
                return;
            }

            var resultCodeDict = DataManager.Inst.DoJsonDeserializeResult(dataDict);

            cbData.Result.Code = JsonUtil.GetIntValue(resultCodeDict, "code");
            // Prefixing with an empty string turns a null msg into an empty string.
            cbData.Result.Message = "" + JsonUtil.GetStringValue(resultCodeDict, "msg");

            if (dataDict.ContainsKey("use_norrodor"))
            {
                object useNorrodorResult = null;
                dataDict.TryGetValue("use_norrodor", out useNorrodorResult);
                var useNorrodor = JsonUtil.GetSafeObjectValue(dataDict, "use_norrodor");
                var str = JsonUtil.JsonSerialize(useNorrodor);

                // The value is serialized back to text and parsed, so only a value that prints as
                // 1 sets true. A non-numeric value throws and lands in the outer catch with code
                // 99.
                cbData.UseNorrodor = int.Parse(str) == 1 ? true : false;
            }

            if (dataDict.ContainsKey("api_url"))
            {
                object apiUrlResult = null;
                dataDict.TryGetValue("api_url", out apiUrlResult);
                string apiurl = JsonUtil.JsonSerialize(apiUrlResult);
                var apilink_dict = JsonUtil.JsonDeserialize(apiurl);
                // Editor runs use a fixed prefix instead of the server's prefix field.
                if (Application.isEditor)
                {
                    m_NetworkMgr.apiUrlPrefix = "http://dev-api.example/api/";
                }
                else
                {
                    m_NetworkMgr.apiUrlPrefix = JsonUtil.GetStringValue(apilink_dict, "prefix");
                }
            }
            
            if (dataDict.ContainsKey("update"))
            {
                Debug.Log("update !!!");
                object updateResult = null;
                dataDict.TryGetValue("update", out updateResult);
                string jsonStr = JsonUtil.JsonSerialize(updateResult);
                var updateDict = JsonUtil.JsonDeserialize(jsonStr);
                cbData.Type = JsonUtil.GetIntValue(updateDict, "type");
				if(updateDict.ContainsKey("ver"))
				{
	                var ver = JsonUtil.GetSafeObjectValue(updateDict, "ver");
	                var str = JsonUtil.JsonSerialize(ver);
	                
	                // A ver that does not parse as an int falls back to 1 here instead of failing
	                // the whole reply.
	                try
	                {
						cbData.AndroidVer = int.Parse(str);
	                }
	                catch
	                {
						cbData.AndroidVer = 1;
					    Debug.LogWarning("str is null..");
					}
				}
                if (updateDict.ContainsKey("message"))
                {
                    cbData.Message = JsonUtil.GetStringValue(updateDict, "message");
                }
                if (updateDict.ContainsKey("store_url"))
                {
                    cbData.BannerURL = JsonUtil.GetStringValue(updateDict, "store_url");
                }
                if (updateDict.ContainsKey("btn_action"))
                {
                    cbData.btn_action = JsonUtil.GetIntValue(updateDict, "btn_action");
                }
                // Code is set to 100 and btn_action to 1 whatever was parsed. The early return
                // skips the notice branch and the final callback.
                cbData.Result.Code = 100;
                cbData.btn_action = 1;
                DataManager.Inst.Notice = cbData;
                m_CallBack(cbData);
                return;
            }

            if (dataDict.ContainsKey("notice"))
            {
                object noticeResult = null;
                dataDict.TryGetValue("notice", out noticeResult);
                string jsonStr = JsonUtil.JsonSerialize(noticeResult);
                var noticeDict = JsonUtil.JsonDeserialize(jsonStr);
                cbData.Message = JsonUtil.GetStringValue(noticeDict, "message");
                cbData.Type = JsonUtil.GetIntValue(noticeDict, "type");
                // A notice sets the global isShowNotice flag, and the parsed notice then replaces
                // DataManager.Inst.Notice.
                DataManager.Inst.isShowNotice = true;
                cbData.btn_action = JsonUtil.GetIntValue(noticeDict, "btn_action");
                cbData.btn1Title = JsonUtil.GetStringValue(noticeDict, "btn_title");
                cbData.btn2Title = JsonUtil.GetStringValue(noticeDict, "other_btn_title");
                cbData.BannerURL = JsonUtil.GetStringValue(noticeDict, "other_btn_url");
                DataManager.Inst.Notice = cbData;
            }
            else 
            {
                // Without a notice, the button titles and URL are emptied and stored, replacing
                // any earlier notice.
                cbData.btn1Title = "";
                cbData.btn2Title = "";
                cbData.BannerURL = "";
                DataManager.Inst.Notice = cbData;//클리어.
            }
        }

        catch
        {
            // Any exception while reading the reply reports code 99; the callback below still runs
            // with whatever fields were already set.
            cbData.Result.Code = 99;
        }

        //callback
        m_CallBack(cbData);
    }


    protected override void ProcessWWWError(WWW www)
    {
        Debug.Log("ProcessWWWError");
        VersionCheckCBData cbData;
        cbData = new VersionCheckCBData();

        // The network manager builds the result from the failed request.
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        //callback
        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
        Debug.Log("ProcessServerError");
        VersionCheckCBData cbData;
        cbData = new VersionCheckCBData();

        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        //callback
        m_CallBack(cbData);
    }

}
