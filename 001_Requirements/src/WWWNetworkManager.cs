/*
 * Builds and sends the game's HTTP requests, and turns transport failures into coded results with
 * player-facing text. Each request method adds a new protocol component to the shared "Protocols"
 * GameObject created in Start. It then copies its arguments, this manager, a timeout and a target
 * URL into that component's fields and calls SendRequest; the caller's callback is handed over
 * where one is given. Most calls target the shared API prefix, while the version check and the
 * push-device calls use fixed absolute addresses. Start must run before any request method,
 * because m_ProtocolObj only exists after it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// As a MonoBehaviour it gets Start from Unity. The Protocols object it builds is parented to this
/// object's parent, so it sits beside this object rather than under it.
/// </summary>
public class WWWNetworkManager : MonoBehaviour, INetworkManager {
	private string WWW_URL;							// WWW 서버 URL.
	private float WWW_REQ_TIMEOUT;					// 타임아웃 시간
	private float WWW_REQ_TIMEOUT_SHORT;			// 타임아웃 시간(짧음)
	private string WWW_API_URL_PREFIX;				// WWW OSZ 기본 URL
	/// <summary>
	/// Shared host for every protocol component. Each request adds one more component to it, so
	/// several requests can be pending side by side. It stays null until Start runs.
	/// </summary>
	private GameObject m_ProtocolObj;

	/// <summary>
	/// Values assigned through ServerUrl or RequestTimeout before Start runs are replaced here by
	/// an empty URL and the 10-second default.
	/// </summary>
	void Start () {
		// Created only here, so a request method called before Start throws a
		// NullReferenceException at AddComponent.
		m_ProtocolObj = new GameObject("Protocols");
		m_ProtocolObj.transform.parent = this.transform.parent;

		WWW_URL = string.Empty;
		WWW_REQ_TIMEOUT = 10.0f;
		WWW_REQ_TIMEOUT_SHORT = 5.0f;

		// The apiUrlPrefix getter returns this same field, so this leaves the prefix as it was. A
		// prefix assigned before Start survives, unlike the URL and timeout; one never assigned
		// stays null and is passed on as null.
		WWW_API_URL_PREFIX = apiUrlPrefix;
	}

	public string ServerUrl {
		set { WWW_URL = value; }
		get { return WWW_URL; }
	}
	
	/// <summary>
	/// The timeout is a float copied into each protocol when it is built. Changing it affects only
	/// later requests and never the 5-second short timeout.
	/// </summary>
	public float RequestTimeout {
		set { WWW_REQ_TIMEOUT = value; }
		get { return WWW_REQ_TIMEOUT; }
	}

	public string apiUrlPrefix {
		set { WWW_API_URL_PREFIX = value; }
		get { return WWW_API_URL_PREFIX; }
	}

	/// <summary>
	/// Process the www error.
	/// </summary>
	/// <returns>The www error.</returns>
	/// <param name="www">Www.</param>
	public CommonCBData ProcessWWWError(WWW www) {
		// Classifies a WWW and returns a new CommonCBData carrying a code and alert text. Logging
		// comes first so the raw error and done state are recorded whatever the outcome. Nothing
		// here opens a popup; the caller decides what to do with the result.
		DebugUtils.Log("WWWNetworkManager::WWWErrorMessage: " + www.error );
		DebugUtils.Log("WWWNetworkManager::WWWErrorMessage: " + www.isDone );

		CommonCBData cbData = new CommonCBData();
		// FAIL is the fallback kept when the request finished but reported no error text.
		cbData.Code = CommonCBData.FAIL;

		// Three outcomes: finished with error text picks a code from that text; finished without
		// error text keeps FAIL; still in progress becomes ISNOT_DONE whatever its error says.
		if (www.isDone) {
			if (!string.IsNullOrEmpty(www.error)) {
				// Matching is by prefix only, so the status must lead the error string. For
				// example, "500 Internal Server Error" gives INTERNAL_ERROR, while a text that
				// only contains 500 later on falls through to SOMETHING_ERROR.
				if (www.error.StartsWith("500")) {
					cbData.Code = CommonCBData.INTERNAL_ERROR;
				}
				else if (www.error.StartsWith("404")) {
					cbData.Code = CommonCBData.NOT_FOUND_ERROR;
				}
				else if (www.error.StartsWith("502") || www.error.StartsWith("java.io.FileNotFoundException")) {
					cbData.Code = CommonCBData.BAD_GATEWAY_ERROR;
				}
				else {
					cbData.Code = CommonCBData.SOMETHING_ERROR;
				}
			}
		}
		else {
			cbData.Code = CommonCBData.ISNOT_DONE;
		}

		// Only INTERNAL_ERROR and BAD_GATEWAY_ERROR get the server-connection wording. Every other
		// code, including FAIL, ISNOT_DONE and NOT_FOUND_ERROR, gets the wording that asks the
		// player to check their connection.
		string message = (cbData.Code == CommonCBData.INTERNAL_ERROR || cbData.Code == CommonCBData.BAD_GATEWAY_ERROR) ? "서버 연결이 원활하지 않습니다." : "네트워크 연결이 불안정합니다.\n연결상태를 확인해주세요.";

		// The player's setup flag sets the detail level. Zero appends only the code; any other
		// value also appends the raw error text after a colon.
		if (DataManager.Inst.PlayerData.setup_data.m_show_network_error == 0) { 
			cbData.Message = message + "\n[에러번호안내 :" + cbData.Code + "]";
		}
		else {
			// With no error text the code still ends with a colon, so this form keeps the same
			// layout as the detailed one with an empty tail.
			if (string.IsNullOrEmpty(www.error)) {
				cbData.Message = message + "\n[에러번호안내 :" + cbData.Code + ":]";
			}
			else {
				cbData.Message = message + "\n[에러번호안내 :" + cbData.Code + ":" + www.error + "]";
			}
		}

		return cbData;
	}

	/// <summary>
	/// Unlike ProcessWWWError, this returns nothing and shows the alert itself with a fixed code of
	/// 10, whatever the WWW holds. The WWW is used only for the log line.
	/// </summary>
	public void ProcessFakeServerError(WWW www)
	{
		DebugUtils.Log("WWWNetworkManager::WWWErrorMessage: " + www.error );
		
		CommonCBData cbData = new CommonCBData();
		cbData.Code = 10;
		cbData.Message = "네트워크 연결이 불안정합니다.\n연결상태를 확인해주세요.("+cbData.Code+")";

		AlertPopup alert = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
		alert.SetMessageText(cbData.Message);
		// ProcessServerErrorDele is registered as the alert's delegate.
		alert.SetDelegate(ProcessServerErrorDele);
	}
	
	/// <summary>
	/// Handed to the alert by ProcessFakeServerError; it logs and then calls
	/// CameraUtils.FadeCameraQuit with 0.1.
	/// </summary>
	private void ProcessServerErrorDele() {
		Debug.Log("Application.Quit");
		Utils.CameraUtils.FadeCameraQuit(0.1f);
	}
	
	/// <summary>
	/// Overwrites Message on the passed instance and returns that same instance, so the caller's
	/// object changes too. A code of 500, for example, ends the text with "(500)".
	/// </summary>
	public CommonCBData ProcessServerError(CommonCBData cbData) {
		cbData.Message = "서버 연결이 원활하지 않습니다.("+cbData.Code+")";
		return cbData;
	}
	
	/// <summary>
	/// Returns true unconditionally; no connectivity state is consulted.
	/// </summary>
	public bool IsNetworkAvailable() {
		return true;
	}
	
	public void VersionCheck(VersionCheckCallBack callBack) {
		// Each call adds a new component rather than reusing one, so overlapping requests of the
		// same kind keep separate fields.
		WWWVersionCheck versionCheck = m_ProtocolObj.AddComponent<WWWVersionCheck>();
		versionCheck.m_NetworkMgr = this;
		
		// iPhone builds send platform ios and appver 1.4.0; every other build sends android and
		// 14. An iPhone query therefore reads os=<ostype>&platform=ios&appver=1.4.0 followed by
		// the fixed identifier.
		string platform = "android";
		string appver = "14";
		if (Global.Inst.IsIPhone()) {
			platform = "ios";
			appver = "1.4.0";
		}

		string requestUrl = string.Format("{0}?os={1}&platform={2}&appver={3}&identifier={4}", "http://check.game-server.example/check/version", Global.Inst.ostype, platform, appver, "com.example.penguin4kakao");

		versionCheck.m_URL = requestUrl;
		versionCheck.m_RequestTimeout = WWW_REQ_TIMEOUT;
		versionCheck.m_CallBack = callBack;
		// SendRequest comes last so that URL, timeout and callback are all in place before the
		// request starts.
		versionCheck.SendRequest();
	}

	/// <summary>
	/// Only the two unregister calls use the 5-second short timeout.
	/// </summary>
	public void UnregisterDevice(string user_id, UnregisterDeviceCallBack callBack) {
		WWWUnregisterDevice proto = m_ProtocolObj.AddComponent<WWWUnregisterDevice>();
		proto.m_NetworkMgr = this;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT_SHORT;
		string requestUrl = string.Format("{0}?user_id={1}&identifier={2}", "http://push.game-server.example/push/unregister_device", user_id, "com.example.penguin4kakao");
		proto.m_URL = requestUrl;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// Builds the same query as the two-argument overload, with device_id appended as the last
	/// parameter.
	/// </summary>
	public void UnregisterDevice(string user_id, string device_id, UnregisterDeviceCallBack callBack) {
		WWWUnregisterDevice proto = m_ProtocolObj.AddComponent<WWWUnregisterDevice>();
		proto.m_NetworkMgr = this;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT_SHORT;
		string requestUrl = string.Format("{0}?user_id={1}&identifier={2}&device_id={3}", "http://push.game-server.example/push/unregister_device", user_id, "com.example.penguin4kakao", device_id);
		proto.m_URL = requestUrl;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// No callback is set, so the caller hears nothing back. The platform is chosen as in
	/// VersionCheck, and the device id comes from Global.Inst.GetDeviceID rather than from a
	/// parameter.
	/// </summary>
	public void RegisterDevice(string user_id, string device_token) {
		WWWRegisterDevice proto = m_ProtocolObj.AddComponent<WWWRegisterDevice>();
		proto.m_NetworkMgr = this;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		string platform = "android";
		if (Global.Inst.IsIPhone()) {
			platform = "ios";
		}
		string requestUrl = string.Format("{0}?user_id={1}&identifier={2}&token={3}&platform={4}&device_id={5}", "http://push.game-server.example/push/register_device", user_id, "com.example.penguin4kakao", device_token, platform, Global.Inst.GetDeviceID());

		proto.m_URL = requestUrl;
		proto.SendRequest();
	}





	/// <summary>
	/// PROTOCOLS
	/// </summary>
	public void Login(string user_id, string h_user_id, string access_token, LoginCallBack callBack) {
		// From here on, every protocol gets apiUrlPrefix as its URL, so requests differ only in
		// component type and the fields filled in.
		WWWLogin proto = m_ProtocolObj.AddComponent<WWWLogin>();
		proto.m_NetworkMgr = this;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_URL = apiUrlPrefix;
		proto.m_CallBack = callBack;

		proto.m_user_id = user_id;
		proto.m_h_user_id = h_user_id;
		proto.m_access_token = access_token;
		proto.SendRequest();
	}

	public void Unregister(string user_id, UnregisterCallBack callBack) {
		WWWUnregister proto = m_ProtocolObj.AddComponent<WWWUnregister>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// use_items is passed through unchanged as m_item_ids, so its format is whatever the caller
	/// builds.
	/// </summary>
	public void BeginPlaying(string user_id, string use_items, int character_id, int trial, BeginPlayingCallBack callBack) {
		WWWBegin_playing proto = m_ProtocolObj.AddComponent<WWWBegin_playing>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_item_ids = use_items;
		proto.m_character_id = character_id;
		proto.m_trial = trial;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BlockMessage(string user_id, int block, BlockMessageCallBack callBack) {
		WWWBlock_message proto = m_ProtocolObj.AddComponent<WWWBlock_message>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_block = block;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyCharacter(string user_id, int price_type, int price, int item_id, BuyCharacterCallBack callBack) {
		WWWBuy_character proto = m_ProtocolObj.AddComponent<WWWBuy_character>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_item_id = item_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyGold(string user_id, int price_type, int price, int item_id, int item_count, BuyGoldCallBack callBack) {
		WWWBuy_gold proto = m_ProtocolObj.AddComponent<WWWBuy_gold>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_item_id = item_id;
		proto.m_item_count = item_count;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyHeart_pack(string user_id, int price_type, int price, int item_id, int item_count, BuyHeart_packCallBack callBack) {
		WWWBuy_heart_pack proto = m_ProtocolObj.AddComponent<WWWBuy_heart_pack>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_item_id = item_id;
		proto.m_item_count = item_count;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyHeart_slot(string user_id, int price_type, int price, BuyHeart_slotCallBack callBack) {
		WWWBuy_heart_slot proto = m_ProtocolObj.AddComponent<WWWBuy_heart_slot>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// This component's fields carry no m_ prefix, unlike most siblings, apart from the shared
	/// manager, URL, timeout and callback fields.
	/// </summary>
	public void BuyLevel_skip(string user_id, int price_type, int price, int level, BuyLevel_skipCallBack callBack) {
		WWWBuy_level_skip proto = m_ProtocolObj.AddComponent<WWWBuy_level_skip>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.user_id = user_id;
		proto.price_type = price_type;
		proto.price = price;
		proto.level = level;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void Buy_powerup(string user_id, int price_type, int price, int item_id, Buy_powerupCallBack callBack) {
		WWWbuy_powerup proto = m_ProtocolObj.AddComponent<WWWbuy_powerup>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_item_id = item_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void Buy_powerup_package(string user_id, int price_type, int price, int item_id, int item_count, Buy_powerup_packageCallBack callBack) {
		WWWbuy_powerup_package proto = m_ProtocolObj.AddComponent<WWWbuy_powerup_package>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_item_id = item_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_item_count = item_count;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// The parameter order differs from the other buy methods: item_id comes before price_type and
	/// price, so positional callers must follow it.
	/// </summary>
	public void BuyMystery(string user_id, int item_id, int price_type, int price, BuyMysteryCallBack callBack) {
		WWWBuy_mystery proto = m_ProtocolObj.AddComponent<WWWBuy_mystery>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_item_id = item_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyRevival(string user_id, int price_type, int price, int level, BuyRevivalCallBack callBack) {
		WWWBuy_revival proto = m_ProtocolObj.AddComponent<WWWBuy_revival>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_level = level;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyUpgrade(string user_id, int price_type, int price, int item_id, int level, BuyUpgradeCallBack callBack) {
		WWWBuy_upgrade proto = m_ProtocolObj.AddComponent<WWWBuy_upgrade>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_item_id = item_id;
		proto.m_level = level;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void WearClothing(string user_id, string clothing_ids, WearClothingCallBack callBack) {
		WWWwear_clothing proto = m_ProtocolObj.AddComponent<WWWwear_clothing>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_clothing_ids = clothing_ids;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyClothing(string user_id, int price_type, int price, int item_id, buy_clothingCallBack callBack) {
		WWWbuy_clothing proto = m_ProtocolObj.AddComponent<WWWbuy_clothing>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_price_type = price_type;
		proto.m_price = price;
		proto.m_item_id = item_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// The play result travels as a plain object with no conversion here; the component decides how
	/// to send it.
	/// </summary>
	public void EndPlaying(string user_id, object data, EndPlayingCallBack callBack) {
		WWWEnd_playing proto = m_ProtocolObj.AddComponent<WWWEnd_playing>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_data = data;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void DidReview(string user_id, DidReviewCallBack callBack) {
		WWWDid_review proto = m_ProtocolObj.AddComponent<WWWDid_review>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void MessageAccept(string user_id, int message_id,MessageAcceptCallBack callBack) {
		WWWMessage_accept proto = m_ProtocolObj.AddComponent<WWWMessage_accept>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_message_id = message_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// Like BuyLevel_skip, this component uses unprefixed user_id and message_id fields.
	/// </summary>
	public void MessageAccept_all(string user_id, int message_id, MessageAccept_allCallBack callBack) {
		WWWMessage_accept_all proto = m_ProtocolObj.AddComponent<WWWMessage_accept_all>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.user_id = user_id;
		proto.message_id = message_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// Passes the whole PlayerData rather than a user id, and GiftMessageList, TopRankList and
	/// FriendList all do the same.
	/// </summary>
	public void GiftMessageList(PlayerData pData, GiftMessageListCallBack callBack) {
		WWWMessage_list proto = m_ProtocolObj.AddComponent<WWWMessage_list>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_PlayerData = pData;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void MessageNew_count(string user_id, MessageNew_countCallBack callBack) {
		WWWMessage_new_count proto = m_ProtocolObj.AddComponent<WWWMessage_new_count>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void MissionClaimed_list(string user_id, MissionClaimed_listCallBack callBack) {
		WWWMission_claimed_list proto = m_ProtocolObj.AddComponent<WWWMission_claimed_list>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// The message_id argument is stored as m_mission_id, and reward_type and reward_amount become
	/// m_item_id and m_item_count.
	/// </summary>
	public void MissionReward(string user_id, int message_id, int reward_type, int reward_amount, MissionRewardCallBack callBack) {
		WWWMission_reward proto = m_ProtocolObj.AddComponent<WWWMission_reward>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_mission_id = message_id;
		proto.m_item_id = reward_type;
		proto.m_item_count = reward_amount;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// The three in-app purchase methods share the user, product, item id, count and restore
	/// fields. They differ only in the store proof they forward: a signature and signed data here,
	/// a receipt in the next method, and a transaction id, sign data and iapdev in the third.
	/// </summary>
	public void BuyGoogleInAppItem(string user_id, string product_id, int item_id, int item_count, string signature, string signed_data, int restore, BuyGoogleInAppItemCallBack callBack) {
		WWWInapp_google proto = m_ProtocolObj.AddComponent<WWWInapp_google>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_product_id = product_id;
		proto.m_item_id = item_id;
		proto.m_item_count = item_count;
		proto.m_signature = signature;
		proto.m_signed_data = signed_data;
		proto.m_restore = restore;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyAppleInAppItem(string user_id, string product_id, int item_id, int item_count, string receipt, int restore, BuyAppleInAppItemCallBack callBack) {
		WWWInapp_apple proto = m_ProtocolObj.AddComponent<WWWInapp_apple>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_product_id = product_id;
		proto.m_item_id = item_id;
		proto.m_item_count = item_count;
		proto.m_receipt = receipt;
		proto.m_restore = restore;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void BuyTstoreInAppItem(string user_id, string product_id, int item_id, int item_count, string tstore_txid, string tstore_signdata, int restore, int iapdev, BuyTstoreInAppItemCallBack callBack)
	{
		WWWInapp_tstore proto = m_ProtocolObj.AddComponent<WWWInapp_tstore>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_product_id = product_id;
		proto.m_item_id = item_id;
		proto.m_item_count = item_count;
		proto.m_tstore_txid = tstore_txid;
		proto.m_tstore_signdata = tstore_signdata;
		proto.m_restore = restore;
		proto.m_iapdev = iapdev;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	/// <summary>
	/// testdata is stored as m_test_data.
	/// </summary>
	public void FriendList(PlayerData pData, int testdata, FriendListCallBack callBack) {
		WWWFriend_list proto = m_ProtocolObj.AddComponent<WWWFriend_list>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_PlayerData = pData;
		proto.m_CallBack = callBack;
		proto.m_test_data = testdata;
		proto.SendRequest();
	}

	public void TopRankList(PlayerData pData, TopRankListCallBack callBack) {
		WWWTop_rank_list proto = m_ProtocolObj.AddComponent<WWWTop_rank_list>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_PlayerData = pData;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void Get_friend_top_rank(PlayerData pData, string user_id, Get_friend_top_rankCallBack callBack) {
		WWWGet_friend_top_rank proto = m_ProtocolObj.AddComponent<WWWGet_friend_top_rank>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.m_PlayerData = pData;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}



	/// <summary>
	/// Sends no request. It rebuilds DataManager's shop lists for one item type from the player's
	/// shop_info.
	/// </summary>
	public void ShopItemList(ShopItemType itemType)
	{
		string itemID;
		ShopPaymentType paymentType;
		int itemCount;
		int price;
		string discount;
		
		// Any ShopItemType without a case leaves every list untouched.
		switch (itemType)
		{
		case ShopItemType.Heart:
			List<ShopItemData> heart = DataManager.Inst.GetShopItemList(ShopItemType.Heart);
			// The list returned by GetShopItemList is cleared and refilled in place, so anyone
			// holding that same list instance sees the new entries.
			heart.Clear();
			for (int i=0; i<DataManager.Inst.PlayerData.shop_info.sItemHeart_pack.Length; i++) {
				itemID = DataManager.Inst.PlayerData.shop_info.sItemHeart_pack[i].item_id.ToString();
				// price_type is cast directly to ShopPaymentType, so the stored numbers must line
				// up with that enum's values.
				paymentType = (ShopPaymentType)DataManager.Inst.PlayerData.shop_info.sItemHeart_pack[i].price_type;
				itemCount = DataManager.Inst.PlayerData.shop_info.sItemHeart_pack[i].item_count;
				price = DataManager.Inst.PlayerData.shop_info.sItemHeart_pack[i].price;
				discount = DataManager.Inst.PlayerData.shop_info.sItemHeart_pack[i].discount;
				heart.Add(new ShopItemData(itemID, ShopItemType.Heart, paymentType, itemCount, price, discount));
			}
			break;
		case ShopItemType.HeartSlot:
			List<ShopItemData> heartsLot = DataManager.Inst.GetShopItemList(ShopItemType.HeartSlot);
			heartsLot.Clear();
			// Reads only element 0 and produces a single entry with count 1 and no discount. An
			// empty sItemHeart_slot array throws IndexOutOfRangeException here.
			itemID = DataManager.Inst.PlayerData.shop_info.sItemHeart_slot[0].item_id.ToString();
			paymentType = (ShopPaymentType)DataManager.Inst.PlayerData.shop_info.sItemHeart_slot[0].price_type;
			itemCount = 1;
			price = DataManager.Inst.PlayerData.shop_info.sItemHeart_slot[0].price;
			discount = string.Empty;
			heartsLot.Add(new ShopItemData(itemID, ShopItemType.HeartSlot, paymentType, itemCount, price, discount));
			break;
		case ShopItemType.Fish:
			List<ShopItemData> gold = DataManager.Inst.GetShopItemList(ShopItemType.Fish);
			gold.Clear();
			// Fish entries are read from the sItemGold array.
			for (int i=0; i<DataManager.Inst.PlayerData.shop_info.sItemGold.Length; i++) {
				itemID = DataManager.Inst.PlayerData.shop_info.sItemGold[i].item_id.ToString();
				paymentType = (ShopPaymentType)DataManager.Inst.PlayerData.shop_info.sItemGold[i].price_type;
				itemCount = DataManager.Inst.PlayerData.shop_info.sItemGold[i].item_count;
				price = DataManager.Inst.PlayerData.shop_info.sItemGold[i].price;
				discount = DataManager.Inst.PlayerData.shop_info.sItemGold[i].discount;
				gold.Add(new ShopItemData(itemID, ShopItemType.Heart, paymentType, itemCount, price, discount));
			}
			break;
		case ShopItemType.Snow:
			List<ShopItemData> snow = DataManager.Inst.GetShopItemList(ShopItemType.Snow);
			snow.Clear();
			for (int i=0; i<DataManager.Inst.PlayerData.shop_info.sItemInapp_info.Length; i++) {
				// Snow entries use the product_id string itself as the id instead of a numeric
				// item_id, and every one is marked Cash.
				itemID = DataManager.Inst.PlayerData.shop_info.sItemInapp_info[i].product_id;
				paymentType = ShopPaymentType.Cash;
				itemCount = DataManager.Inst.PlayerData.shop_info.sItemInapp_info[i].item_count;
				price = DataManager.Inst.PlayerData.shop_info.sItemInapp_info[i].price;
				discount = DataManager.Inst.PlayerData.shop_info.sItemInapp_info[i].discount;
				snow.Add(new ShopItemData(itemID, ShopItemType.Snow, paymentType, itemCount, price, discount));
			}
			break;
		}
	}


	public void SendGiftMessage(string senderID, string receiverID, messageType msgType, SendGiftCallBack callBack) {
		WWWSend_message proto = m_ProtocolObj.AddComponent<WWWSend_message>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = senderID;
		proto.m_friend_id = receiverID;
		// The enum is sent as its int value, so reordering messageType changes what the server
		// receives.
		proto.m_msg_type = (int)msgType;
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}
	
	public void SendInviteMessage(string senderID, string receiverID, string h_other_id, RewardGiftType GiftType, SendInviteCallBack callBack) {
		WWWSend_invite proto = m_ProtocolObj.AddComponent<WWWSend_invite>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_h_other_id = h_other_id;
		proto.m_user_id = senderID;
		proto.m_other_id = receiverID;

		// Only Fish and Heart set a reward. Any other gift type leaves m_item_id and m_item_count
		// at whatever the component starts with. For Fish, for example, the count is
		// setup_data.invitation_reward_gold_amount and the item id is 1.
		if (GiftType == RewardGiftType.Fish) {
			proto.m_item_count = DataManager.Inst.PlayerData.setup_data.invitation_reward_gold_amount;
			proto.m_item_id = 1;
		}
		else if (GiftType == RewardGiftType.Heart) {
			proto.m_item_count = DataManager.Inst.PlayerData.setup_data.invitation_reward_heart_amount;
			proto.m_item_id = 2;
		}
		
		proto.m_CallBack = callBack;
		proto.SendRequest();
	}

	public void ReceiveGiftMessage(string user_id, int message_id, MessageAcceptCallBack callBack) {
		// Uses the same component and fields as MessageAccept; only the order of the assignments
		// differs, which does not matter because all are set before SendRequest.
		WWWMessage_accept proto = m_ProtocolObj.AddComponent<WWWMessage_accept>();
		proto.m_user_id = user_id;
		proto.m_message_id = message_id;
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_CallBack = callBack;
		
		proto.SendRequest();
	}

	/// <summary>
	/// Like LogKakao and Logout, this sets no callback, so the result is not passed back to the
	/// caller.
	/// </summary>
	public void LogDebug(string user_id, string dmessege) {
		WWWLog_debug proto = m_ProtocolObj.AddComponent<WWWLog_debug>();
		proto.m_NetworkMgr = this;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_URL = apiUrlPrefix;
		proto.m_user_id = user_id;
		proto.m_dmessege = dmessege;
		proto.SendRequest();
	}

	/// <summary>
	/// The message type and status code are passed as plain ints.
	/// </summary>
	public void LogKakao(string user_id, string receiverID, int messageType, int statusCode) {
		WWWLog_kakao proto = m_ProtocolObj.AddComponent<WWWLog_kakao>();
		proto.m_NetworkMgr = this;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_URL = apiUrlPrefix;
		proto.m_user_id = user_id;
		proto.m_receiverID = receiverID;
		proto.m_messageType = messageType;
		proto.m_statusCode = statusCode;
		proto.SendRequest();
	}

	/// <summary>
	/// Sends only the user id with the standard timeout.
	/// </summary>
	public void Logout(string user_id) {
		WWWLog_logout proto = m_ProtocolObj.AddComponent<WWWLog_logout>();
		proto.m_NetworkMgr = this;
		proto.m_URL = apiUrlPrefix;
		proto.m_RequestTimeout = WWW_REQ_TIMEOUT;
		proto.m_user_id = user_id;
		proto.SendRequest();
	}
}
