/*
 * Holds the server player data and the device config as a lazily created singleton, and copies
 * JSON responses into them. A response is split by subject name, which is the lower-cased
 * DATA_TYPE name. Each subject is copied by reflection onto its player data object: a key goes to
 * a public property, or to a field with the same name or with an m_ prefix. After an item subject
 * arrives, RefreshUserItem turns the server item lists into the local player's owned items and
 * upgrade levels. Shop item lists are kept per type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Item;

/// <summary>
///  서버에서 받은 데이터(PlayerData)와 기기 설정(ConfigData)을 들고 있다.
///  서버 JSON 은 주제(subject)별 객체로 온다: "login", "setup", "shop", "user", "item", "inapp".
///  각 객체의 키는 데이터 클래스의 같은 이름 속성/필드에 그대로 들어간다.
/// </summary>
public class DataManager
{
	// 서버의 옷 번호 = 옷 설명 id + 10000 (ClothingItemBuyButton, CustomizationMenu)
	private const int CLOTHING_SERVER_ID_OFFSET = 10000;

	private static DataManager s_Inst;

	public static DataManager Inst {
		get {
			if (s_Inst == null) {
				s_Inst = new DataManager();
			}
			return s_Inst;
		}
	}

	public PlayerData PlayerData = new PlayerData();
	public ConfigData ConfigData = new ConfigData();
	public VersionCheckCBData Notice;
	public bool isInAppInit;
	public bool isShowNotice;
	public int[] m_mission_claimed_list = new int[0];
	public string[] tipmsg = new string[] { "물고기를 모아 업그레이드를 사세요!", "하트가 있어야 게임을 시작할 수 있어요." };

	/// <summary>
	/// One list per shop item type. GetShopItemList creates it empty on first request and returns
	/// the cached list itself, so callers that fill it fill the cache.
	/// </summary>
	private Dictionary<ShopItemType, List<ShopItemData>> m_ShopItemLists = new Dictionary<ShopItemType, List<ShopItemData>>();

	private static string SubjectName(DATA_TYPE dataType)
	{
		// For example, DATA_TYPE.LOGIN becomes "login", which matches the JSON subject key.
		return dataType.ToString().ToLower();
	}

	// 응답의 "result" 객체 (code, msg)
	public Dictionary<string, object> DoJsonDeserializeResult(Dictionary<string, object> dict)
	{
		return DoJsonDeserializeSubject(dict, SubjectName(DATA_TYPE.RESULT));
	}

	public Dictionary<string, object> DoJsonDeserializeSubject(Dictionary<string, object> dict, string subject)
	{
		// The as cast gives null when the subject value is not a JSON object.
		return JsonUtil.GetSafeObjectValue(dict, subject) as Dictionary<string, object>;
	}

	public void DoJsonDeserializeFromSubject(DATA_TYPE dataType, Dictionary<string, object> dict)
	{
		Dictionary<string, object> subject = DoJsonDeserializeSubject(dict, SubjectName(dataType));
		// A response without this subject leaves the existing data untouched.
		if (subject == null) {
			return;
		}
		switch (dataType) {
		case DATA_TYPE.LOGIN: Fill(PlayerData.login_data, subject); break;
		case DATA_TYPE.SETUP: Fill(PlayerData.setup_data, subject); break;
		case DATA_TYPE.USER: Fill(PlayerData.user_data, subject); break;
		case DATA_TYPE.ITEM: Fill(PlayerData.user_item, subject); break;
		// INAPP and SHOP both write into shop_info.
		case DATA_TYPE.INAPP: Fill(PlayerData.shop_info, subject); break;
		case DATA_TYPE.SHOP:
			Fill(PlayerData.shop_info, subject);
			// A shop subject also sends a list request for each of these four item types.
			foreach (ShopItemType itemType in new ShopItemType[] { ShopItemType.Heart, ShopItemType.HeartSlot, ShopItemType.Fish, ShopItemType.Snow }) {
				Global.Inst.NetworkMgr.ShopItemList(itemType);
			}
			break;
		}
	}

	// 응답에 들어 있는 주제를 모두 반영한다 (구매 뒤의 잔액, 아이템 등)
	public void DoJsonDeserializeFromAllSubject(Dictionary<string, object> dict)
	{
		// RESULT is skipped because it holds only the code and message, not player data.
		foreach (DATA_TYPE dataType in Enum.GetValues(typeof(DATA_TYPE))) {
			if (dataType != DATA_TYPE.RESULT) {
				DoJsonDeserializeFromSubject(dataType, dict);
			}
		}
		// Owned items are rebuilt only when the response actually carries an item subject.
		if (dict.ContainsKey(SubjectName(DATA_TYPE.ITEM))) {
			RefreshUserItem();
		}
	}

	public void DoInitialUserItem(Dictionary<string, object> dict)
	{
		// Starting from a fresh user_item means keys missing from this response get defaults and
		// keep no values from earlier data.
		PlayerData.user_item = new user_item();
		DoJsonDeserializeFromSubject(DATA_TYPE.ITEM, dict);
	}

	// 서버의 user_item 을 로컬 플레이어의 아이템(펭귄, 옷, 파워업)과 업그레이드 단계로 옮긴다
	public void RefreshUserItem()
	{
		// Requires MainController to exist, since its local player receives the items.
		LocalPlayer localPlayer = MainController.instance.localPlayer;
		user_item item = PlayerData.user_item;
		// A missing array is treated as empty.
		foreach (Playercharacter character in item.myCharacters ?? new Playercharacter[0]) {
			AddOwnedItem(localPlayer, character.character_id);
		}
		foreach (Playerclothing clothing in item.myclothing ?? new Playerclothing[0]) {
			// Server clothing numbers are offset by 10000: server id 15001 maps to description
			// 5001.
			AddOwnedItem(localPlayer, clothing.clothing_id - CLOTHING_SERVER_ID_OFFSET);
		}
		// 파워업은 가진 개수만큼 아이템으로 둔다
		foreach (PowerupItem powerup in item.mypowerups ?? new PowerupItem[0]) {
			Description description = DescriptionDatabase.FindDescription(powerup.powerup_id);
			if (description != null) {
				// Existing copies are removed first, so the owned count equals powerup.count. For
				// example, a count of 3 leaves exactly three items and a count of 0 removes them
				// all.
				localPlayer.ownedItems.RemoveAll(owned => owned.description == description);
				for (int i = 0; i < powerup.count; i++) {
					localPlayer.AddItem(description.CreateItem());
				}
			}
		}
		foreach (PlayerUpgrade playerUpgrade in item.myUpgrades ?? new PlayerUpgrade[0]) {
			Upgrades.Upgrade upgrade = localPlayer.GetUpgrade(playerUpgrade.upgrade_id);
			if (upgrade != null) {
				// Stored one lower than the server value: server level 3 becomes local level 2.
				upgrade.level = playerUpgrade.level - 1;
			}
		}
		// 처음 받을 때는 서버가 기억한 마지막 펭귄을 고른다
		if (localPlayer.lastSelectedPenguin == null) {
			// If the id is not a penguin description, the as cast leaves the field null and a
			// later refresh tries again.
			localPlayer.lastSelectedPenguin = DescriptionDatabase.FindDescription(PlayerData.login_data.last_character_id) as PenguinDescription;
		}
	}

	private static void AddOwnedItem(LocalPlayer localPlayer, int descriptionId)
	{
		Description description = DescriptionDatabase.FindDescription(descriptionId);
		// Unknown ids are ignored, and owned ids are skipped, so repeated refreshes never
		// duplicate a character or clothing item.
		if (description != null && !localPlayer.OwnsItem(descriptionId)) {
			localPlayer.AddItem(description.CreateItem());
		}
	}

	public List<ShopItemData> GetShopItemList(ShopItemType itemType)
	{
		List<ShopItemData> list;
		if (!m_ShopItemLists.TryGetValue(itemType, out list)) {
			list = new List<ShopItemData>();
			m_ShopItemLists[itemType] = list;
		}
		return list;
	}

	#region JSON to data

	/// <summary>
	/// Keys with no matching member are ignored. Property lookup is exact and case-sensitive.
	/// </summary>
	private static void Fill(object target, Dictionary<string, object> dict)
	{
		if (target == null) {
			return;
		}
		Type type = target.GetType();
		foreach (KeyValuePair<string, object> pair in dict) {
			PropertyInfo property = type.GetProperty(pair.Key, BindingFlags.Public | BindingFlags.Instance);
			if (property != null && property.CanWrite) {
				property.SetValue(target, Convert(pair.Value, property.PropertyType));
				continue;
			}
			FieldInfo field = type.GetField(pair.Key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				?? type.GetField("m_" + pair.Key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (field != null) {
				field.SetValue(target, Convert(pair.Value, field.FieldType));
			}
		}
	}

	private static object Convert(object value, Type type)
	{
		if (value == null) {
			// A null value becomes the type's default, such as 0 for int and null for reference
			// types.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		if (type.IsArray) {
			// Each JSON list becomes a typed array, and every element is converted recursively to
			// the element type.
			IList list = value as IList;
			Array array = Array.CreateInstance(type.GetElementType(), list.Count);
			for (int i = 0; i < list.Count; i++) {
				array.SetValue(Convert(list[i], type.GetElementType()), i);
			}
			return array;
		}
		Dictionary<string, object> dict = value as Dictionary<string, object>;
		if (dict != null) {
			// The target type needs a public parameterless constructor; otherwise
			// Activator.CreateInstance throws.
			object target = Activator.CreateInstance(type);
			Fill(target, dict);
			return target;
		}
		if (type.IsEnum) {
			// A number becomes the enum member with that value, for example 2 becomes the member
			// valued 2, whether or not such a member is defined.
			return Enum.ToObject(type, System.Convert.ToInt32(value));
		}
		if (type == typeof(bool) && !(value is bool)) {
			// Lets flags arrive as numbers: 1 becomes true and 0 becomes false.
			return System.Convert.ToInt32(value) != 0;
		}
		// Covers JSON numbers parsed as long or double going into int or float members. A
		// non-numeric string throws FormatException here.
		return System.Convert.ChangeType(value, type);
	}

	#endregion
}
