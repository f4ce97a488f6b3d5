/*
 * Declares the client's server requests as one interface, with a settable server URL and request
 * timeout. Most request methods return void and take a typed callback, whose struct carries
 * Result.Code: CommonCBData.SUCCESS or an error code. LogDebug, Logout, ShopItemList,
 * RegisterDevice and LogKakao take no callback, so callers get no result back from them.
 */
using UnityEngine;

public interface INetworkManager 
{

	/// <summary>
	/// Interface 설정 Property
	/// </summary>
	string ServerUrl { get; set; }
	float RequestTimeout { get; set;}
	
	bool IsNetworkAvailable();
	
	/// <summary>
	/// use_items is one string, so several items must be packed into it; BeginPlayingCBData adds
	/// codes 218, 217 and 224.
	/// </summary>
	void BeginPlaying(string user_id, string use_items, int character_id, int trial, BeginPlayingCallBack callBack);
	void BlockMessage(string user_id, int block, BlockMessageCallBack callBack);
	void BuyCharacter(string user_id, int price_type, int price, int item_id, BuyCharacterCallBack callBack);
	void BuyGold(string user_id,int price_type, int price, int item_id, int item_count, BuyGoldCallBack callBack);
	void BuyHeart_pack(string user_id, int price_type, int price, int item_id, int item_count, BuyHeart_packCallBack callBack);
	void BuyHeart_slot(string user_id, int price_type, int price, BuyHeart_slotCallBack callBack);
	void BuyLevel_skip(string user_id, int price_type, int price, int level, BuyLevel_skipCallBack callBack);
	/// <summary>
	/// Unlike the other Buy calls, item_id comes before price_type here, so positional arguments
	/// must follow this order.
	/// </summary>
	void BuyMystery(string user_id,  int item_id, int price_type, int price, BuyMysteryCallBack callBack);
	void BuyRevival(string user_id, int price_type, int price, int level, BuyRevivalCallBack callBack);
	void BuyUpgrade(string user_id, int price_type, int price, int item_id, int level, BuyUpgradeCallBack callBack);
	/// <summary>
	/// end_playingData is typed object, so any value compiles; EndPlayingCBData reports level,
	/// heart and high-score flags, or 222 for a duplicate.
	/// </summary>
	void EndPlaying (string user_id, object end_playingData, EndPlayingCallBack callBack);
	void Buy_powerup_package(string user_id, int price_type, int price, int item_id, int item_count, Buy_powerup_packageCallBack callBack);
	void Buy_powerup(string user_id, int price_type, int price, int item_id, Buy_powerupCallBack callBack);
	void WearClothing( string user_id, string clothing_ids, WearClothingCallBack callBack);
	void BuyClothing(string user_id, int price_type, int price, int item_id, buy_clothingCallBack callBack);
	
	/// <summary>
	/// Both accept calls take a message_id and share codes 212 and 213.
	/// </summary>
	void MessageAccept(string user_id, int message_id, MessageAcceptCallBack callBack);
	void MessageAccept_all(string user_id, int message_id, MessageAccept_allCallBack callBack);
	void MessageNew_count(string user_id, MessageNew_countCallBack callBack);
	void MissionClaimed_list(string user_id, MissionClaimed_listCallBack callBack);
	void MissionReward(string user_id, int message_id, int reward_type, int reward_amount, MissionRewardCallBack callBack);
	
	/// <summary>
	/// SendInviteCBData returns the reward and remaining invite time and count, or code 201, 202,
	/// 227 or 228.
	/// </summary>
	void SendInviteMessage(string senderID, string receiverID, string h_other_id, RewardGiftType GiftType, SendInviteCallBack callBack);
	
	void TopRankList(PlayerData pData, TopRankListCallBack callBack);
	void Get_friend_top_rank(PlayerData pData, string user_id, Get_friend_top_rankCallBack callBack);
	
	void VersionCheck(VersionCheckCallBack callBack);

	void LogDebug(string user_id, string dmessege);
	void Login ( string user_id, string h_user_id, string access_token, LoginCallBack callBack);
	void Logout ( string user_id);
	void Unregister (string user_id, UnregisterCallBack callBack);
	void FriendList(PlayerData pData, int testdata, FriendListCallBack callBack);
	void GiftMessageList (PlayerData pData, GiftMessageListCallBack callBack);
	/// <summary>
	/// Takes no callback, so any list it fetches cannot reach the caller through this call.
	/// </summary>
	void ShopItemList (ShopItemType itemType);
	void SendGiftMessage(string senderID, string receiverID, messageType msgType, SendGiftCallBack callBack);
	/// <summary>
	/// Reports with MessageAcceptCBData, so codes 212 and 213 apply as for MessageAccept.
	/// </summary>
	void ReceiveGiftMessage(string user_id, int message_id, MessageAcceptCallBack callBack);
	/// <summary>
	/// Each store call sends its own proof fields; restore is an int, and code 229 marks an already
	/// paid product.
	/// </summary>
	void BuyGoogleInAppItem(string user_id, string product_id, int item_id, int item_count, string signature, string signed_data, int restore, BuyGoogleInAppItemCallBack callBack);
	void BuyAppleInAppItem(string user_id, string product_id, int item_id, int item_count, string receipt, int restore, BuyAppleInAppItemCallBack callBack);
	void BuyTstoreInAppItem(string user_id, string product_id, int item_id, int item_count, string tstore_txid, string tstore_signdata, int restore, int iapdev,  BuyTstoreInAppItemCallBack callBack);

	void UnregisterDevice(string user_id, UnregisterDeviceCallBack callBack);
	void UnregisterDevice(string user_id, string device_id, UnregisterDeviceCallBack callBack);
	void RegisterDevice(string user_id, string device_token);
	void DidReview(string user_id, DidReviewCallBack callBack);

	void LogKakao(string user_id, string receiverID, int messageType, int statusCode);
}
