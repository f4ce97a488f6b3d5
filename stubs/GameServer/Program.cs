// Stand-in for the game's server (version check, push registration and the game API).
// The client's URLs are fixed; it reaches this program through http_proxy, so requests arrive
// with absolute targets (http://check.game-server.example/check/version?...) and are routed by path.
// One in-memory record per user; each request applies its own change and answers with the
// result codes the client knows (CommonCBData, BuyCBData, the *CBData constants).
// Settings: settings.json in the folder it runs in, else the one beside it (the week's length, the version
// check's notice, when to ask for a review, a new player's fish and snow); beside it promotion.xml (the new-user promotion served at https://promotions.example/promotion.xml).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

// Every request except promotion.xml goes to one fallback handler, which merges form fields with
// query-string values (a query value replaces a form value of the same key) and calls
// GameServer.Handle under a lock on the server, so the in-memory state changes one request at a
// time. Handle drops an api/ prefix, rolls any ended weeks, refuses a login within a day of
// unregistering and refills the user's hearts before switching on the path. Most answers come from
// Subjects, which adds setup and shop only on login. Buy checks the price type and the allowed
// test before taking snow, fish or token.
var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
var app = builder.Build();
var server = new GameServer();
app.MapGet("/promotion.xml", () => Results.Text(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "promotion.xml")), "text/xml"));
app.MapFallback(async (HttpContext context) =>
{
	var form = context.Request.HasFormContentType ? (await context.Request.ReadFormAsync()).ToDictionary(p => p.Key, p => p.Value.ToString()) : new Dictionary<string, string>();
	foreach (var pair in context.Request.Query) form[pair.Key] = pair.Value.ToString();
	string answer;
	lock (server) answer = server.Handle(context.Request.Path.Value.Trim('/'), form).ToJsonString();
	Console.WriteLine(context.Request.Path + " -> " + answer.Substring(0, Math.Min(answer.Length, 160)));
	context.Response.ContentType = "application/json";
	await context.Response.WriteAsync(answer);
});
app.Run(args.Length > 0 ? args[0] : "http://127.0.0.1:18080");

class User
{
	public string id;
	public int gold = 5000, coin = 30, heart = 5, token, highscore_total, highscore_tour, play_count;
	public int highscore_last_tour, lastTourRank, heartPaid, loginRewardCount;
	public bool tourReset, reviewed;
	public DateTime heartSince = DateTime.UtcNow;
	public Dictionary<string, DateTime> invitedFriends = new();
	public bool messageBlocked;
	public List<int> characters = new() { 2001 };
	public List<int> clothing = new();
	public Dictionary<int, int> upgrades = new(), powerups = new();
	public List<int> claimedMissions = new();
	public HashSet<string> paidOrders = new();
	public List<JsonObject> messages = new();
	public int lastCharacter = 2001;
	public DateTime lastLoginDay;
	public int trialCount = 3;
	public List<DateTime> invitations = new();
}

class GameServer
{
	const int NOT_ENOUGH_COIN = 208, NOT_ENOUGH_GOLD = 209, ALREADY_BOUGHT = 207, NOT_ENOUGH_HEART = 217,
		ALREADY_CLAIMED_MISSION = 214, TRIAL_EXPIRED = 218, INVITE_DAILY_LIMIT = 202, MAX_INVITES_A_DAY = 20, TRIAL_CHARACTER = 2003, ALREADY_PAID = 229, UNKNOWN_MESSAGE = 212, FAIL = 99, NOT_ENOUGH_TOKEN = 226, PRICE_SNOW = 0, PRICE_FISH = 1, PRICE_TOKEN = 3,
		SEND_GIFT = 0, GIFT_SNOW = 0, GIFT_FISH = 1, GIFT_HEART = 2, GIFT_TOKEN = 3;
	const int HEART_SLOT = 5, HEART_ADD_INTERVAL = 480, NO_INVITE_TIME = 201, MESSAGE_BLOCKED = 205, UNREGISTERED = 210,
		INVITE_INTERVAL = 24 * 3600, MESSAGE_INTERVAL = 3600, INVITE_HEART_REWARD = 5, INVITE_FISH_REWARD = 1000, INVITE_GIFT_FISH = 200, REVIEW_SNOW_REWARD = 5;
	static readonly int[] INVITE_REWARD_STEPS = { 5, 10, 20, 30 }, DAILY_SNOW = { 1, 1, 2 }, DAILY_FISH = { 100, 200, 300 }; // the three days of the game's daily rewards (Items.xml)
	static readonly Dictionary<int, string> ITEM_NAMES = new() { [1013] = "더블 점프", [1007] = "고드름 줄이기", [1005] = "먹물 제거" };
	readonly JsonObject settings = JsonNode.Parse(File.ReadAllText(File.Exists("settings.json") ? "settings.json" : Path.Combine(AppContext.BaseDirectory, "settings.json"))).AsObject();
	readonly Dictionary<string, DateTime> unregistered = new();
	DateTime weekStart = DateTime.UtcNow;
	const string API_PREFIX = "http://api.game-server.example/api/";
	const string BILLING_SIGNING_KEY = "local-billing-key";

	readonly Dictionary<string, User> users = new();
	readonly Random random = new();
	readonly (int id, int count)[] mysteryItems = { (1013, 1), (1007, 1), (1005, 2) };
	int messageIds;
	readonly JsonObject shop = JsonNode.Parse("""
	{
		"sItemCharacters": [ { "item_id": 2001, "price_type": 1, "price": 25000 }, { "item_id": 2002, "price_type": 0, "price": 45 },
			{ "item_id": 2003, "price_type": 0, "price": 45 }, { "item_id": 2007, "price_type": 1, "price": 25000 }, { "item_id": 2008, "price_type": 1, "price": 25000 },
			{ "item_id": 2006, "price_type": 0, "price": 65 }, { "item_id": 2004, "price_type": 0, "price": 45 }, { "item_id": 2011, "price_type": 0, "price": 65 },
			{ "item_id": 2009, "price_type": 0, "price": 55 }, { "item_id": 2090, "price_type": 9, "price": 10000 }, { "item_id": 2091, "price_type": 9, "price": 10000 },
			{ "item_id": 2092, "price_type": 9, "price": 10000 }, { "item_id": 2093, "price_type": 0, "price": 10000 }, { "item_id": 2094, "price_type": 0, "price": 10000 },
			{ "item_id": 2014, "price_type": 0, "price": 65 }, { "item_id": 2095, "price_type": 0, "price": 50 } ],
		"sItemUpgrade": [ { "item_id": 308, "price_type": 1, "price": [ 500, 1000, 2000 ], "max_level": 3 } ],
		"sItemHeart_slot": [ { "item_id": 9101, "price_type": 0, "price": 10 } ],
		"sItemHeart_pack": [ { "item_id": 9102, "price_type": 1, "price": 1000, "item_count": 5, "discount": "" } ],
		"sItemPowerup": [
			{ "item_id": 1013, "price_type": 1, "price": 300, "discount": "", "package_price_type": 1, "package_price": 800, "package_count": 3, "package_discount": "" },
			{ "item_id": 1007, "price_type": 1, "price": 300, "discount": "", "package_price_type": 1, "package_price": 800, "package_count": 3, "package_discount": "" },
			{ "item_id": 1005, "price_type": 1, "price": 500, "discount": "", "package_price_type": 1, "package_price": 1300, "package_count": 3, "package_discount": "" },
			{ "item_id": 1009, "price_type": 0, "price": 2, "discount": "", "package_price_type": 0, "package_price": 5, "package_count": 3, "package_discount": "" }
		],
		"sItemGold": [ { "item_id": 9201, "price_type": 0, "price": 10, "item_count": 3000, "discount": "" } ],
		"sItemRevival": [ { "item_id": 9301, "price_type": 0, "price": [ 1, 2, 4, 8 ], "item_count": 4 } ],
		"sItemMysteryBox": [ { "item_id": 8000, "price_type": 1, "price": 1000, "discount": "" }, { "item_id": 8000, "price_type": 3, "price": 10, "discount": "" }, { "item_id": 8001, "price_type": 1, "price": 800, "discount": "" } ],
		"sItemclothing": [],
		"sItemInapp_info": [ { "product_id": "super_coin_1100", "item_id": 9401, "item_count": 11, "price": 1100, "discount": "" } ],
		"sItemInapp_char_info": [ { "product_id": "buy_character_pororo", "item_id": 2090, "item_count": 1, "price": 10000, "discount": "" },
			{ "product_id": "buy_character_poby", "item_id": 2091, "item_count": 1, "price": 10000, "discount": "" },
			{ "product_id": "buy_character_crong", "item_id": 2092, "item_count": 1, "price": 10000, "discount": "" } ]
	}
	""").AsObject();

	public JsonObject Handle(string path, Dictionary<string, string> form)
	{
		string category = path.StartsWith("api/") ? path.Substring(4) : path;
		form.TryGetValue("user_id", out string userId);
		RollWeek();
		if (category == "login" && unregistered.TryGetValue(userId, out DateTime left) && DateTime.UtcNow < left.AddDays(1))
		{
			var refused = new JsonObject { ["result"] = Result(UNREGISTERED, "탈퇴한 사용자입니다.") };
			refused["resignup_remain_time"] = (int)(left.AddDays(1) - DateTime.UtcNow).TotalSeconds;
			return refused;
		}
		// Only a login makes a new user (or a gift, its messenger friend); other requests of an unknown (or unregistered) user are refused.
		if (category == "login") unregistered.Remove(userId);
		User user = userId == null ? null : category == "login" ? Find(userId) : users.GetValueOrDefault(userId);
		if (user != null) Refill(user);
		else if (category != "check/version" && !category.StartsWith("push/")) return new JsonObject { ["result"] = Result(FAIL, "unknown user") };
		switch (category)
		{
			case "check/version":
				var version = new JsonObject { ["result"] = Result(0), ["api_url"] = new JsonObject { ["prefix"] = API_PREFIX }, ["use_norrodor"] = 1 };
				// The notice of the settings, when it has a text: type 1 a text popup, 2 a web page.
				if ((string)settings["notice"]?["message"] is string notice && notice != "") version["notice"] = settings["notice"].DeepClone();
				return version;
			case "push/register_device":
			case "push/unregister_device":
				return new JsonObject { ["result"] = Result(0) };
			case "login":
				// The first login of a day brings that day's reward, one more day on from yesterday's.
				bool todayFirst = user.lastLoginDay != DateTime.Today;
				if (todayFirst)
				{
					user.loginRewardCount = user.lastLoginDay == DateTime.Today.AddDays(-1) ? user.loginRewardCount % DAILY_SNOW.Length + 1 : 1;
					user.coin += DAILY_SNOW[user.loginRewardCount - 1];
					user.gold += DAILY_FISH[user.loginRewardCount - 1];
				}
				user.lastLoginDay = DateTime.Today;
				var login = Subjects(user, Result(0), true);
				login["login"]["login_today_first"] = todayFirst ? 1 : 0;
				// The first login after the week ended shows the last week's ranks.
				login["login"]["tour_reset"] = user.tourReset ? 1 : 0;
				user.tourReset = false;
				return login;
			case "begin_playing":
				if (user.heart <= 0) return Subjects(user, Result(NOT_ENOUGH_HEART), false);
				// A trial run plays the trial penguin without owning it, a few times.
				if (Int(form, "trial") == 1 && user.trialCount <= 0) return Subjects(user, Result(TRIAL_EXPIRED), false);
				if (Int(form, "trial") == 1) user.trialCount--;
				if (user.heart >= MaxHeart(user)) user.heartSince = DateTime.UtcNow;
				user.heart--;
				foreach (JsonNode itemId in JsonNode.Parse(Text(form, "use_items") == "" ? "[]" : Text(form, "use_items")).AsArray())
					if (user.powerups.TryGetValue((int)itemId, out int count) && count > 0) user.powerups[(int)itemId] = count - 1;
				user.lastCharacter = Int(form, "character_id");
				return Subjects(user, Result(0), false);
			case "end_playing":
				var data = JsonNode.Parse(Decode(Text(form, "data"), Text(form, "ts"))).AsObject();
				int score = (int)data["total_score"];
				user.highscore_tour = Math.Max(user.highscore_tour, score);
				user.highscore_total = Math.Max(user.highscore_total, score);
				user.gold += (int)data["fish_count"];
				user.token += (int)data["token"];
				user.play_count++;
				var ended = Subjects(user, Result(0), false);
				// After a few plays the player is asked for a review, until one is made.
				if (!user.reviewed && user.play_count == (int)settings["review_after_plays"])
					ended["review"] = new JsonObject { ["message"] = "슈퍼펭귄이 재미있으셨나요? 리뷰를 남겨 주시면 눈꽃 " + REVIEW_SNOW_REWARD + "개를 드려요!", ["market"] = "market://details?id=" + (string)settings["market_id"] };
				return ended;
			case "did_review":
				if (user.reviewed) return Subjects(user, Result(0), false);
				user.reviewed = true;
				user.coin += REVIEW_SNOW_REWARD;
				var reviewed = Subjects(user, Result(0), false);
				reviewed["notice_message"] = "리뷰 고맙습니다! 눈꽃 " + REVIEW_SNOW_REWARD + "개를 드렸어요.";
				return reviewed;
			case "buy_character":
				return Buy(user, form, () => !user.characters.Contains(Int(form, "item_id")), () => user.characters.Add(Int(form, "item_id")));
			case "buy_clothing":
				return Buy(user, form, () => !user.clothing.Contains(Int(form, "item_id")), () => user.clothing.Add(Int(form, "item_id")));
			case "buy_upgrade":
				return Buy(user, form, () => Int(form, "level") == user.upgrades.GetValueOrDefault(Int(form, "item_id")) + 1, () => user.upgrades[Int(form, "item_id")] = Int(form, "level"));
			case "buy_gold":
				return Buy(user, form, () => true, () => user.gold += Int(form, "item_count"));
			case "buy_heart_pack":
				return Buy(user, form, () => true, () => user.heart += Int(form, "item_count"));
			case "buy_heart_slot":
				return Buy(user, form, () => true, () => user.heartPaid++);
			case "buy_revival":
			case "buy_level_skip":
				return Buy(user, form, () => true, () => { });
			case "buy_mystery":
				// The box holds one of the mystery items, drawn at random.
				var picked = mysteryItems[random.Next(mysteryItems.Length)];
				var box = Buy(user, form, () => true, () => user.powerups[picked.id] = user.powerups.GetValueOrDefault(picked.id) + picked.count);
				if ((int)box["result"]["code"] == 0)
					box["pick_items"] = new JsonArray(new JsonObject { ["item_id"] = picked.id, ["item_name"] = ITEM_NAMES[picked.id], ["item_count"] = picked.count });
				return box;
			case "buy_powerup":
			case "buy_powerup_package":
				int packageCount = category == "buy_powerup" ? 1 : Math.Max(1, Int(form, "item_count"));
				return Buy(user, form, () => true, () => user.powerups[Int(form, "item_id")] = user.powerups.GetValueOrDefault(Int(form, "item_id")) + packageCount);
			case "inapp_google":
				return InApp(user, form);
			case "inapp_apple":
			case "inapp_tstore":
				// No billing stand-in signs these stores' receipts.
				return Subjects(user, Result(FAIL, "receipt not paid"), false);
			case "mission_reward":
				// The reward's kind comes as item_id (snow or fish), its amount as item_count.
				if (user.claimedMissions.Contains(Int(form, "mission_id"))) return Subjects(user, Result(ALREADY_CLAIMED_MISSION), false);
				user.claimedMissions.Add(Int(form, "mission_id"));
				if (Int(form, "item_id") == PRICE_SNOW) user.coin += Int(form, "item_count"); else user.gold += Int(form, "item_count");
				return Subjects(user, Result(0), false);
			case "mission_claimed_list":
				return new JsonObject { ["result"] = Result(0), ["mission_claimed_list"] = new JsonArray(user.claimedMissions.Select(m => (JsonNode)m).ToArray()) };
			case "block_message":
				user.messageBlocked = Int(form, "block") == 1;
				return Subjects(user, Result(0), false);
			case "message_new_count":
				return new JsonObject { ["result"] = Result(0), ["message_new_count"] = user.messages.Count };
			case "send_message":
				// A gift message gives the friend one heart when accepted; other kinds are only shown. Its letter has
				// only what the message list fills in ({sender}, {count}); a score brag's score is written in here.
				// A messenger friend not seen yet has the game too; one who unregistered gets nothing.
				if (unregistered.ContainsKey(Text(form, "friend_id"))) return Subjects(user, Result(UNREGISTERED), false);
				User friend = Find(Text(form, "friend_id"));
				if (friend.messageBlocked) return Subjects(user, Result(MESSAGE_BLOCKED), false);
				string[] letters = { "{sender}님이 하트 {count}개를 보냈어요!", "{sender}님이 순위를 앞질렀어요!", "{sender}님이 " + user.highscore_tour + "점을 기록했어요!" };
				friend.messages.Add(new JsonObject
				{
					["id"] = ++messageIds, ["sender_id"] = user.id, ["receiver_id"] = friend.id,
					["item_id"] = Int(form, "msg_type") == SEND_GIFT ? GIFT_HEART : -1, ["item_count"] = Int(form, "msg_type") == SEND_GIFT ? 1 : 0,
					["message"] = letters[Math.Clamp(Int(form, "msg_type"), 0, 2)],
				});
				return Subjects(user, Result(0), false);
			case "message_accept":
				var message = user.messages.FirstOrDefault(m => (int)m["id"] == Int(form, "message_id"));
				if (message == null) return Subjects(user, Result(UNKNOWN_MESSAGE), false);
				user.messages.Remove(message);
				int giftCount = (int)message["item_count"];
				switch ((int)message["item_id"])
				{
					case GIFT_SNOW: user.coin += giftCount; break;
					case GIFT_FISH: user.gold += giftCount; break;
					case GIFT_HEART: user.heart += giftCount; break;
					case GIFT_TOKEN: user.token += giftCount; break;
				}
				return Subjects(user, Result(0), false);
			case "friend_list":
				// The known users among the asked friends, and the player: scores, message block, last penguin.
				var asked = JsonNode.Parse(Text(form, "friend_ids") == "" ? "[]" : Text(form, "friend_ids")).AsArray().Select(id => (string)id).Append(user.id);
				var friends = asked.Where(users.ContainsKey).Select(id => users[id]).Select(f => (JsonNode)new JsonObject
				{
					["friend_id"] = f.id, ["highscore_tour"] = f.highscore_tour, ["highscore_total"] = f.highscore_total, ["highscore_last_tour"] = f.highscore_last_tour,
					["highscore_tour_cid"] = f.lastCharacter, ["highscore_total_cid"] = f.lastCharacter, ["highscore_last_tour_cid"] = f.lastCharacter,
					["highscore_last_tour_num"] = f.lastTourRank, ["message_blocked"] = f.messageBlocked ? 1 : 0,
				});
				return new JsonObject { ["result"] = Result(0), ["friend_list"] = new JsonArray(friends.ToArray()), ["tour_remain_time"] = TourRemainTime() };
			case "top_rank_list":
				// Every known user by best score.
				var best = users.Values.OrderByDescending(u => u.highscore_total).ToList();
				JsonObject Rank(User u) => new JsonObject { ["user_id"] = u.id, ["rank"] = best.IndexOf(u) + 1, ["highscore"] = u.highscore_total, ["highscore_cid"] = u.lastCharacter };
				// The player's own row carries the week's score.
				JsonObject mine = Rank(user);
				mine["highscore"] = user.highscore_tour;
				return new JsonObject { ["result"] = Result(0), ["top_rank_list"] = new JsonArray(best.Select(u => (JsonNode)Rank(u)).ToArray()), ["my_rank"] = mine, ["tour_remain_time"] = TourRemainTime() };
			case "get_friend_top_rank":
				// The last week's ranks.
				var last = users.Values.Where(u => u.lastTourRank > 0).OrderBy(u => u.lastTourRank);
				return new JsonObject { ["result"] = Result(0), ["top_rank_list"] = new JsonArray(last.Select(u => (JsonNode)new JsonObject { ["user_id"] = u.id, ["rank"] = u.lastTourRank }).ToArray()), ["my_rank"] = new JsonObject { ["rank"] = user.lastTourRank } };
			case "message_list":
				return new JsonObject { ["result"] = Result(0), ["message_list"] = new JsonArray(user.messages.Select(m => m.DeepClone()).ToArray()) };
			case "send_invite":
				// A friend is invited once an interval, each invitation paying the gift the client asks for (fish or hearts);
				// the bonus rewards come at the counts the client shows them.
				string other = Text(form, "other_id");
				if (user.invitedFriends.TryGetValue(other, out DateTime invitedAt) && DateTime.UtcNow < invitedAt.AddSeconds(INVITE_INTERVAL))
				{
					var again = Subjects(user, Result(NO_INVITE_TIME), false);
					again["invite_remain_time"] = (int)(invitedAt.AddSeconds(INVITE_INTERVAL) - DateTime.UtcNow).TotalSeconds;
					return again;
				}
				if (user.invitations.Count(day => day == DateTime.Today) >= MAX_INVITES_A_DAY) return Subjects(user, Result(INVITE_DAILY_LIMIT), false);
				user.invitations.Add(DateTime.Today);
				user.invitedFriends[other] = DateTime.UtcNow;
				if (Int(form, "item_id") == GIFT_FISH) user.gold += Int(form, "item_count");
				else if (Int(form, "item_id") == GIFT_HEART) user.heart += Int(form, "item_count");
				bool rewarded = INVITE_REWARD_STEPS.Contains(user.invitations.Count);
				if (rewarded) { user.heart += INVITE_HEART_REWARD; user.gold += INVITE_FISH_REWARD; }
				var invited = Subjects(user, Result(0), false);
				invited["invitation_count"] = user.invitations.Count;
				invited["notice_message"] = rewarded ? "친구 " + user.invitations.Count + "명을 초대했어요! 하트 " + INVITE_HEART_REWARD + "개와 물고기 " + INVITE_FISH_REWARD + "마리를 드려요." : "초대 메시지를 보냈어요!";
				return invited;
			case "unregister":
				users.Remove(user.id);
				unregistered[user.id] = DateTime.UtcNow;
				return new JsonObject { ["result"] = Result(0) };
			case "":
			case "wear_clothing":
			case "log_debug":
			case "log_kakao":
			case "log_logout":
				return Subjects(user, Result(0), false);
		}
		return new JsonObject { ["result"] = Result(FAIL, "unknown request " + path) };
	}

	int MaxHeart(User user) => HEART_SLOT + HEART_SLOT * user.heartPaid;

	// Hearts come back one an interval up to the player's slots.
	void Refill(User user)
	{
		if (user.heart >= MaxHeart(user)) { user.heartSince = DateTime.UtcNow; return; }
		int added = (int)((DateTime.UtcNow - user.heartSince).TotalSeconds / HEART_ADD_INTERVAL);
		user.heart = Math.Min(MaxHeart(user), user.heart + added);
		user.heartSince = user.heart >= MaxHeart(user) ? DateTime.UtcNow : user.heartSince.AddSeconds(added * HEART_ADD_INTERVAL);
	}

	// The week's scores become the last week's, ranked, when the week (its length from the settings) ends.
	void RollWeek()
	{
		TimeSpan week = TimeSpan.FromSeconds((double)settings["week_seconds"]);
		while (DateTime.UtcNow >= weekStart + week)
		{
			var ranked = users.Values.OrderByDescending(u => u.highscore_tour).ToList();
			foreach (User u in ranked)
			{
				u.highscore_last_tour = u.highscore_tour;
				u.lastTourRank = ranked.IndexOf(u) + 1;
				u.highscore_tour = 0;
				u.tourReset = true;
			}
			weekStart += week;
		}
	}

	int TourRemainTime() => (int)Math.Ceiling((weekStart.AddSeconds((double)settings["week_seconds"]) - DateTime.UtcNow).TotalSeconds);

	User Find(string id)
	{
		if (users.TryGetValue(id, out User user)) return user;
		users[id] = user = new User { id = id };
		// A new player's fish and snow, when the settings give them.
		if (settings["new_user"] is JsonObject wallet) { user.gold = (int)wallet["gold"]; user.coin = (int)wallet["coin"]; }
		return user;
	}

	// Spends the price in its currency (snow or fish), then applies the purchase.
	JsonObject Buy(User user, Dictionary<string, string> form, Func<bool> allowed, Action apply)
	{
		int price = Int(form, "price"), priceType = Int(form, "price_type");
		if (priceType != PRICE_SNOW && priceType != PRICE_FISH && priceType != PRICE_TOKEN) return Subjects(user, Result(FAIL, "unknown price type"), false);
		if (!allowed()) return Subjects(user, Result(ALREADY_BOUGHT), false);
		if (priceType == PRICE_TOKEN)
		{
			if (user.token < price) return Subjects(user, Result(NOT_ENOUGH_TOKEN), false);
			user.token -= price;
		}
		else if (priceType == PRICE_SNOW)
		{
			if (user.coin < price) return Subjects(user, Result(NOT_ENOUGH_COIN), false);
			user.coin -= price;
		}
		else
		{
			if (user.gold < price) return Subjects(user, Result(NOT_ENOUGH_GOLD), false);
			user.gold -= price;
		}
		apply();
		return Subjects(user, Result(0), false);
	}

	// A receipt counts only with the billing stand-in's signature of its signed data.
	JsonObject InApp(User user, Dictionary<string, string> form)
	{
		string signedData = Text(form, "signed_data");
		using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(BILLING_SIGNING_KEY));
		if (signedData == "" || Text(form, "signature") != Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(signedData))))
			return Subjects(user, Result(FAIL, "receipt not paid"), false);
		string orderId = (string)JsonNode.Parse(signedData)["orderId"];
		if (!user.paidOrders.Add(orderId)) return Subjects(user, Result(ALREADY_PAID), false);
		var product = shop["sItemInapp_info"].AsArray().FirstOrDefault(p => (string)p["product_id"] == Text(form, "product_id"));
		var character = shop["sItemInapp_char_info"].AsArray().FirstOrDefault(p => (string)p["product_id"] == Text(form, "product_id"));
		if (product == null && character == null) return Subjects(user, Result(FAIL, "unknown product"), false);
		if (product != null) user.coin += (int)product["item_count"];
		else user.characters.Add((int)character["item_id"]);
		return Subjects(user, Result(0), false);
	}

	JsonObject Subjects(User user, JsonObject result, bool login)
	{
		var answer = new JsonObject { ["result"] = result };
		answer["user"] = new JsonObject
		{
			["gold"] = user.gold, ["coin"] = user.coin, ["heart"] = user.heart, ["token"] = user.token,
			["heart_remain_time"] = user.heart < MaxHeart(user) ? HEART_ADD_INTERVAL - (int)(DateTime.UtcNow - user.heartSince).TotalSeconds : 0,
			["highscore_total"] = user.highscore_total, ["highscore_tour"] = user.highscore_tour,
		};
		answer["item"] = new JsonObject
		{
			["myCharacters"] = new JsonArray(user.characters.Select(c => (JsonNode)new JsonObject { ["character_id"] = c, ["opened"] = 1 }).ToArray()),
			["myUpgrades"] = new JsonArray(user.upgrades.Select(u => (JsonNode)new JsonObject { ["upgrade_id"] = u.Key, ["level"] = u.Value }).ToArray()),
			["mypowerups"] = new JsonArray(user.powerups.Select(p => (JsonNode)new JsonObject { ["powerup_id"] = p.Key, ["count"] = p.Value }).ToArray()),
			["myclothing"] = new JsonArray(user.clothing.Select(c => (JsonNode)new JsonObject { ["clothing_id"] = c, ["opened"] = 1 }).ToArray()),
		};
		answer["login"] = new JsonObject { ["trialCharacters"] = new JsonObject { ["character_id"] = TRIAL_CHARACTER, ["count"] = user.trialCount }, ["heart_paid"] = user.heartPaid };
		if (login)
		{
			answer["login"] = new JsonObject
			{
				["trialCharacters"] = new JsonObject { ["character_id"] = TRIAL_CHARACTER, ["count"] = user.trialCount },
				["last_character_id"] = user.lastCharacter, ["play_count"] = user.play_count, ["login_count"] = 1, ["level"] = 1,
				["message_blocked"] = user.messageBlocked ? 1 : 0, ["tour_remain_time"] = TourRemainTime(), ["heart_paid"] = user.heartPaid,
				["login_reward_count"] = user.loginRewardCount, ["invitation_count"] = user.invitations.Count, ["use_gift"] = 1,
				["server_ts"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
			};
			answer["setup"] = Setup();
			answer["shop"] = shop.DeepClone();
		}
		return answer;
	}

	JsonObject Setup() => new JsonObject
	{
		["walkSpeed"] = 12, ["maxWalkSpeed"] = 30, ["walkSpeedIncreaseSpeed"] = 0.01, ["token_frequency"] = 2,
		["jump_height"] = new JsonArray(2.5, 3.5),
		["mysteryItem"] = new JsonArray(mysteryItems.Select(m => (JsonNode)new JsonObject { ["item_id"] = m.id, ["item_count"] = m.count }).ToArray()), ["heart_add_interval_time"] = HEART_ADD_INTERVAL, ["friend_rank_interval"] = 60,
		["all_rank_interval"] = 60, ["message_count_interval"] = 60, ["user_max_level"] = 50,
		["message_letter"] = "{sender}님이 {receiver}님에게 하트를 보냈어요!", ["invitation_letter"] = "{sender}님이 {receiver}님을 초대했어요!",
		["message_brag_rank_letter"] = "{sender}님이 {receiver}님을 앞질렀어요!", ["message_brag_score_letter"] = "{sender}님이 {score}점을 기록했어요!",
		["top_rank_enabled"] = 1, ["message_interval_time"] = MESSAGE_INTERVAL, ["invitation_interval_time"] = INVITE_INTERVAL, ["invitation_daily_limit"] = MAX_INVITES_A_DAY,
		["invitation_reward_heart_amount"] = INVITE_HEART_REWARD, ["invitation_reward_gold_amount"] = INVITE_GIFT_FISH,
		["invitation_event_1_2"] = "친구를 5명, 10명, 20명, 30명 초대할 때마다 하트 " + INVITE_HEART_REWARD + "개와 물고기 " + INVITE_FISH_REWARD + "마리를 더 드려요!",
		["daily_reward_coin_amount"] = new JsonArray(DAILY_SNOW.Select(n => (JsonNode)n).ToArray()), ["daily_reward_gold_amount"] = new JsonArray(DAILY_FISH.Select(n => (JsonNode)n).ToArray()),
	};

	static JsonObject Result(int code, string msg = "") => new JsonObject { ["code"] = code, ["msg"] = msg };
	static string Text(Dictionary<string, string> form, string key) => form.TryGetValue(key, out string value) ? value : "";
	static int Int(Dictionary<string, string> form, string key) => int.TryParse(Text(form, key), out int value) ? value : 0;

	// The client hides some values: UTF-8 bytes XORed with the request time's bytes, then Base64.
	static string Decode(string data, string key)
	{
		byte[] bytes = Convert.FromBase64String(data);
		byte[] keyBytes = Encoding.UTF8.GetBytes(key == "" ? "0" : key);
		for (int i = 0; i < bytes.Length; i++) bytes[i] ^= keyBytes[i % keyBytes.Length];
		return Encoding.UTF8.GetString(bytes);
	}
}
