/*
 * Sends a login request with both user ids and an encoded access token, then turns the server's
 * JSON reply into a LoginCBData for m_CallBack. On code 0 the reply is used to rebuild the local
 * game data through ExtractPlayerData, and only then does the callback run. Blocked and
 * unregistered codes get fixed Korean messages and still reach the callback as normal results. Any
 * other nonzero code, or a body that does not parse, goes through the network manager's error
 * handling via ProcessServerError.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWLogin : WWWProtocolBase
{
	public string m_user_id;

	public string m_h_user_id;

	public string m_access_token;

	public LoginCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("login#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_user_id);
		addParam("h_user_id", m_h_user_id);
		// The configured token is not sent as is: it is encoded together with m_ts, so the sent
		// value changes whenever m_ts does.
		string param = Global.Inst.Encode(DataManager.Inst.ConfigData.AcessToken, m_ts);
		addParam("access_token", param);
		return _form;
	}

	protected override void ProcessResponse(WWW www)
	{
		Dictionary<string, object> dictionary = JsonUtil.JsonDeserialize(www.text);
		if (dictionary == null)
		{
			ProcessServerError(default(CommonCBData));
			return;
		}
		// The result code is read from the sub-dictionary returned by DoJsonDeserializeResult,
		// while messages, remain time and player data are read from the top-level dictionary.
		Dictionary<string, object> dataDict = DataManager.Inst.DoJsonDeserializeResult(dictionary);
		LoginCBData loginCBData = new LoginCBData();
		loginCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		// paused_message takes priority: when both keys are present the notice is not stored on
		// PlayerData. Prefixing string.Empty turns a null value into an empty string.
		if (dictionary.ContainsKey("paused_message"))
		{
			loginCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dictionary, "paused_message");
		}
		else if (dictionary.ContainsKey("notice_message"))
		{
			string stringValue = JsonUtil.GetStringValue(dictionary, "notice_message");
			DataManager.Inst.PlayerData.login_notice_message = stringValue;
		}
		// BLOCKED_USER and UNREGISTERED_USER are tested before the generic nonzero check, so they
		// reach m_CallBack with their own message instead of going to ProcessServerError.
		if (loginCBData.Result.Code == LoginCBData.BLOCKED_USER)
		{
			loginCBData.Result.Message = "게임 접속이 제한된 사용자입니다.";
			if (dictionary.ContainsKey("paused_message"))
			{
				loginCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dictionary, "paused_message");
				Debug.Log("paused_message :" + loginCBData.Result.Message);
			}
		}
		else if (loginCBData.Result.Code == LoginCBData.UNREGISTERED_USER)
		{
			loginCBData.Result.Message = "탈퇴처리 중인 계정입니다.\n 탈퇴신청 후 24시간 동안 재가입하실 수 없습니다.";
			if (dictionary.ContainsKey("resignup_remain_time"))
			{
				// When resignup_remain_time is missing, RemainTime keeps its default and only the
				// assertion marks the case.
				loginCBData.RemainTime = JsonUtil.GetIntValue(dictionary, "resignup_remain_time");
			}
			else
			{
				DebugUtils.AssertFail("invalid server data");
			}
		}
		else
		{
			if (loginCBData.Result.Code != 0)
			{
				ProcessServerError(loginCBData.Result);
				return;
			}
			// Game data is reloaded only for code 0.
			ExtractPlayerData(dictionary);
		}
		m_CallBack(loginCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		Debug.Log("commonCBDatacommonCBDatacommonCBData :" + commonCBData.Code);
		LoginCBData loginCBData = new LoginCBData();
		loginCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(loginCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		LoginCBData loginCBData = new LoginCBData();
		loginCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(loginCBData);
	}

	/// <summary>
	/// Runs in a fixed sequence: descriptions are cleared and XML and penguin data loaded first,
	/// then the server subjects and initial items are applied, and powerups, achievements and item
	/// refresh come last.
	/// </summary>
	private void ExtractPlayerData(Dictionary<string, object> dataDict)
	{
		DebugUtils.Log("ExtractPlayerData");
		DescriptionDatabase.descriptions.Clear();
		MainController.instance.LoadAllXmls();
		PenguinDatabase.RegisterPenguins();
		MainController.instance.SetUserData();
		LocalPlayer localPlayer = MainController.instance.localPlayer;
		localPlayer.dailyReward = new DailyReward();
		DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.SETUP, dataDict);
		DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.LOGIN, dataDict);
		DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.INAPP, dataDict);
		DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.SHOP, dataDict);
		DataManager.Inst.DoJsonDeserializeFromSubject(DATA_TYPE.USER, dataDict);
		DataManager.Inst.DoInitialUserItem(dataDict);
		PowerupGenerator.RegisterPowerups();
		MainController.instance.SetAchievementData(true);
		DataManager.Inst.RefreshUserItem();
	}
}
