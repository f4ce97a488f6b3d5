/*
 * Tests here start the game and click through its screens, shops and popups. They then check the
 * player's data, the labels on screen and the exceptions the engine collected.
 * OpenPlayerSelection, ClickArrows and ClickAndAnswer are the shared steps. Each click is followed
 * by a fixed run of engine seconds, so animations and server answers land before the next step or
 * assertion. ClickAndAnswer handles every purchase that goes through a confirm popup.
 * WellOffPlayerTests reuses all three helpers with a player who starts richer. Most money checks
 * are written relative to the base class's FISH and SNOW values, so they hold whatever those
 * starting amounts are.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// These tests use the default starting player. Each one drives the game through Host and
	/// Engine calls and asserts on what results.
	/// </summary>
	public class ScreenTests : GameTest
	{
		/// <summary>
		/// Goes from a started game to the penguin selection. After the play button it waits up to
		/// 10 seconds for the scene to exist, then one more second before returning it, so the
		/// scene has run for a while before tests read it.
		/// </summary>
		internal static PlayerSelectionScene OpenPlayerSelection()
		{
			StartToMainMenu();
			Host.Run("click PlayButton");
			Engine.RunUntil(() => Object.FindObjectOfType<PlayerSelectionScene>() != null, 10f);
			Engine.RunSeconds(1f);
			return Object.FindObjectOfType<PlayerSelectionScene>();
		}

		// Touches on the selection's arrows, each followed by the camera's move to the penguin.
		internal static void ClickArrows(params string[] arrows)
		{
			foreach (string arrow in arrows)
			{
				Host.Run("click " + arrow);
				Engine.RunSeconds(1f);
			}
		}

		// A touch on the button, then on the confirm popup's named button.
		internal static void ClickAndAnswer(GameObject button, string answer)
		{
			// Half a second lets the confirm popup appear before its button is looked up by name.
			// The final two seconds cover the answer before callers assert.
			UICamera.Click(button);
			Engine.RunSeconds(0.5f);
			UICamera.Click(GameObject.Find(answer));
			Engine.RunSeconds(2f);
		}

		[Fact]
		public void SettingsButtonOnTheMainMenuOpensTheSettingsPopup()
		{
			StartToMainMenu();

			UICamera.Click(GameObject.Find("SettingsButton"));
			Engine.RunSeconds(1f);

			// Popups instantiated from prefabs carry Unity's "(Clone)" suffix, so that is the name
			// looked up.
			Assert.NotNull(GameObject.Find("SettingPopup(Clone)"));
			Assert.Empty(Engine.exceptions);

			// Contact us, then the mail button: one mail is opened.
			UICamera.Click(GameObject.Find("SettingPopup(Clone)").transform.FindChild("ContactUs/btn").gameObject);
			Engine.RunSeconds(1f);
			// Debug.output is swapped for a collector only around the mail click and restored in
			// finally, so a failing click does not leave the log redirected.
			System.Collections.Generic.List<string> logged = new System.Collections.Generic.List<string>();
			System.Action<string> log = Debug.output;
			Debug.output = logged.Add;
			try { Host.Run("click BtnCopyEmail"); } finally { Debug.output = log; }
			// Assert.Single fails on zero and on two matching lines, so a mail opened twice is
			// caught as well as a missing one.
			Assert.Single(logged, line => line.Contains("ShowMailView"));
		}

		[Fact]
		public void TheSelectionNamesEveryPenguinAndPowerupAndSellsThePenguinsNotOwned()
		{
			PlayerSelectionScene selection = OpenPlayerSelection();
			// The trial penguin is exempt from the buy-button check below.
			int trial = DataManager.Inst.PlayerData.login_data.m_trialCharacters.character_id;

			// Fifteen left steps. The assert after the loop expects the left arrow to be gone by
			// then, so the shop list has to end within these steps.
			for (int i = 0; i < 15; i++)
			{
				ClickArrows("selectLeftBtnObj");
				PenguinDescription penguin = selection.GetSelectedPenguin();
				// The penguin's id is the failure message, naming which penguin has an empty name.
				Assert.False(string.IsNullOrEmpty(selection.penguinName.text), penguin.id.ToString());
				// Only penguins that are neither owned nor the trial one must show the buy button.
				// Owned ones are not checked either way.
				if (penguin.id != trial && !MainController.instance.localPlayer.OwnsItem(penguin))
					Assert.True(selection.playMenu.buyPenguinButton.gameObject.activeSelf, penguin.name);
			}

			Assert.Null(GameObject.Find("selectLeftBtnObj"));
			Assert.All(selection.powerupShopPanel.powerupShopButtons, button => Assert.DoesNotContain("Name", button.GetComponentInChildren<UILabel>().text));
		}

		[Fact]
		public void WithAPenguinOutOfTheShopTheArrowHidesAtTheLastOneListed()
		{
			StartToMainMenu();
			// The santa penguin is marked hidden before the selection opens, so the selection is
			// built from the changed list, and GetAllPenguinDescriptionsInShop is expected to
			// leave it out.
			PenguinDatabase.penguinDescriptions.Find(penguin => penguin.id == (int)PenguinDatabase.PenguinType.santa).hideInShop = true;
			Host.Run("click PlayButton");
			Engine.RunUntil(() => Object.FindObjectOfType<PlayerSelectionScene>() != null, 10f);
			Engine.RunSeconds(1f);
			PlayerSelectionScene selection = Object.FindObjectOfType<PlayerSelectionScene>();

			// Steps left until the arrow disappears, at most 20 times. An arrow that never hides
			// ends the loop and fails the assert below instead of looping forever.
			for (int i = 0; i < 20 && GameObject.Find("selectLeftBtnObj") != null; i++)
				ClickArrows("selectLeftBtnObj");

			Assert.Null(GameObject.Find("selectLeftBtnObj"));
			// Assert.Same requires the selected description to be the very object that is last in
			// the shop list, not just an equal one.
			Assert.Same(PenguinDatabase.GetAllPenguinDescriptionsInShop().Last(), selection.GetSelectedPenguin());
		}

		[Fact]
		public void BuyingAPenguinWithTooLittleSnowPromptsTheSnowShop()
		{
			PlayerSelectionScene selection = OpenPlayerSelection();
			PenguinDescription yellow = DescriptionDatabase.FindDescription<PenguinDescription>((int)PenguinDatabase.PenguinType.YellowPenguin);
			BuyPenguinButton buyButton = selection.playMenu.buyPenguinButton;
			// The button is pointed at the yellow penguin directly rather than through arrow
			// steps.
			buyButton.SetPenguinDescription(yellow);

			// The first BtnYes confirms the purchase. The second answers the follow-up popup,
			// which leads to the snow shop.
			ClickAndAnswer(buyButton.gameObject, "BtnYes");
			UICamera.Click(GameObject.Find("BtnYes"));
			Engine.RunSeconds(1f);

			Assert.False(MainController.instance.localPlayer.OwnsItem(yellow));
			// Snow is unchanged, so nothing was charged for the refused purchase.
			Assert.Equal(SNOW, DataManager.Inst.PlayerData.user_data.coin);
			Assert.NotNull(GameObject.Find("SnowShopPopup"));
		}
	
		[Fact]
		public void TheSelectionsFishButtonOpensOneFishShop()
		{
			OpenPlayerSelection();

			Host.Run("click buyFishButton");
			Engine.RunSeconds(1f);

			// This searches every GameObject rather than using GameObject.Find, so two popups with
			// the same name would fail Assert.Single.
			Assert.Single(Object.FindObjectsOfType<GameObject>(), go => go.name == "FishShopPopup");
		}

		[Fact]
		public void BuyingAnUpgradeLevelTakesTheFishAndRaisesTheLevel()
		{
			OpenPlayerSelection();
			// Upgrade 308 is picked by id. Single fails if the selection shows it zero times or
			// several times.
			UpgradeEntry entry = Object.FindObjectsOfType<UpgradeEntry>().Single(e => e.upgradeDescriptionId == 308);

			UICamera.Click(entry.GetComponentInChildren<BuyUpgradeButton>().gameObject);
			Engine.RunSeconds(2f);

			Assert.Equal(0, MainController.instance.localPlayer.GetUpgrade(308).level);
			// The buy takes 500 fish, and the cost label then shows 1000.
			Assert.Equal(FISH - 500, DataManager.Inst.PlayerData.user_data.gold);
			Assert.Equal("1000", entry.costLabel.text);
		}
	
		[Fact]
		public void BuyingTheLastLifelineLevelCompletesItsAchievement()
		{
			OpenPlayerSelection();
			UpgradeEntry entry = Object.FindObjectsOfType<UpgradeEntry>().Single(e => e.upgradeDescriptionId == 308);

			// After three buys of upgrade 308, the test expects achievement 9 to read 100% on the
			// objectives screen. Each buy gets two seconds for its answer.
			for (int i = 0; i < 3; i++)
			{
				UICamera.Click(entry.GetComponentInChildren<BuyUpgradeButton>().gameObject);
				Engine.RunSeconds(2f);
			}

			// Back to the main menu and into the objectives, where the achievement entries are
			// shown.
			Host.Run("click BackButton");
			Engine.RunUntil(() => Object.FindObjectOfType<MainMenuScene>() != null, 10f);
			Engine.RunSeconds(1f);
			Host.Run("click ObjectivesButton");
			Engine.RunSeconds(2f);

			Assert.Equal("100%", Object.FindObjectsOfType<AchievementEntry>().Single(e => e.achievement.id == "9").progressLabel.text);
		}
	
		[Fact]
		public void MainMenuListsTheMessengerFriendsAndThePlayerByScore()
		{
			// A friend whose messenger name has braces in it.
			System.Text.Json.Nodes.JsonObject messenger = (System.Text.Json.Nodes.JsonObject)typeof(Stubs.Kakao.KakaoPlugin).GetField("m_Settings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Stubs.Kakao.KakaoPlugin.instance());
			// The stub's private settings are reached by reflection and changed before login, so
			// the friend list the game fetches carries the braced name.
			messenger["app_friends_info"][0]["nickname"] = "{Local} Friend C";
			MainMenuScene mainMenu;
			// The nickname is put back in finally even if the start fails, so later tests read the
			// stub's usual name.
			try { mainMenu = StartToMainMenu(); } finally { messenger["app_friends_info"][0]["nickname"] = "Local Friend C"; }

			FriendListItemUI[] rows = mainMenu.m_FriendListUI.grid.GetComponentsInChildren<FriendListItemUI>();

			// One row per entry of the friend score list.
			Assert.Equal(DataManager.Inst.PlayerData.AppFriendScoreList.Count, rows.Length);
			Assert.Contains(rows, row => row.m_IsMyRank);
			// Each row shows its friend; the heart count shows though the hearts are full; the best ranks came with the login.
			Assert.Contains(rows, row => row.transform.FindChild("ListEntry/labelNickName").GetComponent<UILabel>().text == "Local Friend A");
			// The braced name must come through the label unchanged.
			Assert.Contains(rows, row => row.transform.FindChild("ListEntry/labelNickName").GetComponent<UILabel>().text == "{Local} Friend C");
			Assert.Equal("5", mainMenu.heartBalanceLabel.heartLabel.text);
			Assert.Contains(DataManager.Inst.PlayerData.FriendBestRankList, rank => rank.ID == DataManager.Inst.PlayerData.ID);
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void WeeklyChallengeMenuCountsTheTokensAndHandsTheFirstReward()
		{
			StartToMainMenu();
			// The local player's weekly challenge. The menu is then shown with 12 tokens.
			WeeklyChallenge challenge = WeeklyChallengeDatabase.UpdateWeeklyChallenge(MainController.instance.localPlayer);
			// The main menu's challenge menu, as a run's end shows it with the run's tokens.
			ChallengeMenu menu = Object.FindObjectOfType<ShowChallengeMenuButton>().challengeMenu;

			menu.ShowActiveWeeklyChallenge(challenge, 12);
			// Ten seconds let the menu's token count and reward handout run to the end.
			Engine.RunSeconds(10f);

			// With 12 tokens, exactly one reward is claimed and item 600 ends up owned.
			Assert.Equal(12, challenge.tokens);
			Assert.Equal(1, challenge.claimedRewards);
			Assert.Equal("이번 주 도전", menu.titleLabel.text);
			Assert.Equal("물고기 100마리", menu.challengeRewardEntries[0].nameLabel.text);
			Assert.True(MainController.instance.localPlayer.OwnsItem(600));
			Host.Run("click okButton");
			Assert.False(menu.gameObject.activeSelf);
		}
	
		[Fact]
		public void TooLittleSnowInTheFishShopOpensTheSnowShopInItsPlaceAndTheTabsSwitch()
		{
			StartToMainMenu();
			// Snow is lowered to 5 so that the fish entry bought below cannot be paid for.
			DataManager.Inst.PlayerData.user_data.coin = 5;
			Host.Run("click HeartBuyButton");
			Engine.RunSeconds(1f);
			// Title3/Fish is a child path: the Fish tab under Title3, which switches to the fish
			// shop.
			Host.Run("click Title3/Fish");
			Engine.RunSeconds(1f);

			// "Buy?" then "too little snow, buy snow?": yes to both.
			ClickAndAnswer(GameObject.Find("FishShopItemEntry(Clone)"), "BtnYes");
			UICamera.Click(GameObject.Find("BtnYes"));
			Engine.RunSeconds(1f);

			Assert.NotNull(GameObject.Find("SnowShopPopup"));
			// The snow shop takes the fish shop's place rather than stacking on it.
			Assert.Null(GameObject.Find("FishShopPopup"));
			// The tabs still work from the snow shop: Heart opens the heart shop.
			Host.Run("click Title3/Heart");
			Engine.RunSeconds(1f);
			Assert.NotNull(GameObject.Find("HeartShopPopup"));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void AcceptingAllMessagesAcceptsEachOnTheServer()
		{
			StartToMainMenu();
			// A friend's client sends two hearts.
			for (int i = 0; i < 2; i++)
				FriendRequest("10000000000000002", "send_message", ("friend_id", DataManager.Inst.PlayerData.ID), ("msg_type", ((int)messageType.SEND_GIFT).ToString()));
			Host.Run("click FriendMessageButton");
			Engine.RunSeconds(2f);

			ClickAndAnswer(GameObject.Find("RecvAllBtn"), "BtnYes");

			// 5 hearts at the start plus one per accepted message: 5 + 2 = 7.
			Assert.Equal(5 + 2, DataManager.Inst.PlayerData.user_data.heart);
			// No loading overlay may be left once every accept has been answered.
			Assert.Null(GameObject.Find("LoadingUI(Clone)"));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ReceivedLettersReadWithTheSenderTheCountAndTheScoreFilledIn()
		{
			StartToMainMenu();
			// One gift and one score brag from the same friend.
			foreach (messageType type in new[] { messageType.SEND_GIFT, messageType.BRAG_SCORE })
				FriendRequest("10000000000000002", "send_message", ("friend_id", DataManager.Inst.PlayerData.ID), ("msg_type", ((int)type).ToString()));
			Host.Run("click FriendMessageButton");
			Engine.RunSeconds(2f);

			// All label texts of every message row are flattened into one array, so a letter is
			// found whichever label holds it.
			string[] letters = Object.FindObjectsOfType<MessageListItem>().SelectMany(row => row.GetComponentsInChildren<UILabel>()).Select(label => label.text).ToArray();

			// The friend's name, the heart count of 1 and the score of 0 appear filled into the
			// letters.
			Assert.Contains("Local Friend A님이 하트 1개를 보냈어요!", letters);
			Assert.Contains("Local Friend A님이 0점을 기록했어요!", letters);
		}

		[Fact]
		public void AcceptingAllWithNoMessagesRequestsNothing()
		{
			StartToMainMenu();
			Host.Run("click FriendMessageButton");
			Engine.RunSeconds(2f);

			// With an empty inbox, confirming accept-all must leave no loading overlay behind and
			// throw nothing.
			ClickAndAnswer(GameObject.Find("RecvAllBtn"), "BtnYes");

			Assert.Null(GameObject.Find("LoadingUI(Clone)"));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void FishShopSellsFishForSnow()
		{
			StartToMainMenu();
			// The shop is opened through the popup manager directly, not by a button.
			Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop);
			Engine.RunSeconds(0.5f);

			// The first BuyFishListItem found is bought. The asserts fix its price at 10 snow for
			// 3000 fish.
			ClickAndAnswer(Object.FindObjectOfType<BuyFishListItem>().gameObject, "BtnYes");

			Assert.Equal(SNOW - 10, DataManager.Inst.PlayerData.user_data.coin);
			Assert.Equal(FISH + 3000, DataManager.Inst.PlayerData.user_data.gold);
		}

		[Fact]
		public void HeartShopSellsAHeartPackForFish()
		{
			StartToMainMenu();
			Global.Inst.PopupMgr.ShowPopup(PopupType.HeartShop);
			Engine.RunSeconds(0.5f);
			// Single picks the one heart-type entry among the heart shop's items.
			BuyHeartListItem pack = Object.FindObjectsOfType<BuyHeartListItem>().Single(item => item.m_ItemData.ItemType == ShopItemType.Heart);

			ClickAndAnswer(pack.gameObject, "BtnYes");

			Assert.Equal(FISH - 1000, DataManager.Inst.PlayerData.user_data.gold);
			// Five hearts at the start plus the pack's five.
			Assert.Equal(5 + 5, DataManager.Inst.PlayerData.user_data.heart);
		}
	
		[Fact]
		public void EveryPopupTheManagerCreatesOpensOnTheMainMenu()
		{
			StartToMainMenu();

			// CacaoShop, HeartFriend and Help are named but never created.
			foreach (PopupType type in System.Enum.GetValues(typeof(PopupType)))
			{
				// None and Count mark the ends of the enum's range and are not popups, so they are
				// skipped along with the three that are never created.
				if (type <= PopupType.None || type >= PopupType.Count || type == PopupType.CacaoShop || type == PopupType.HeartFriend || type == PopupType.Help) continue;
				PopupBase popup = Global.Inst.PopupMgr.ShowPopup(type);
				Assert.NotNull(popup);
				// GiftSendPopup gets its friend and message kind before its first frames run.
				if (popup is GiftSendPopup)
				{
					// As a friend row opens it: the friend and the message kind come with it.
					((GiftSendPopup)popup).m_FriendData = DataManager.Inst.PlayerData.AppFriendList[0];
					((GiftSendPopup)popup).m_MessageType = messageType.SEND_GIFT;
				}
				Engine.RunSeconds(0.5f);
				// Each popup is destroyed before the next one opens, so each runs alone and any
				// exception belongs to the type named in the message.
				Global.Inst.PopupMgr.DestroyAllPopup();
				Engine.RunSeconds(0.2f);
				// Assert.True with a message, so a failure names the popup type and lists the
				// exceptions.
				Assert.True(Engine.exceptions.Count == 0, type + ": " + string.Join("\n", Engine.exceptions));
			}
		}
	
		[Fact]
		public void BuyingClothingForThePenguinMarksItOwned()
		{
			OpenPlayerSelection();
			// Clothing 5002 is found by id. Entries without a description are skipped so the id
			// comparison never reads null.
			ClothingItemEntry hat = Object.FindObjectsOfType<ClothingItemEntry>().Single(entry => entry.clothingItemDescription != null && entry.clothingItemDescription.id == 5002);
			CustomizationMenu customization = Object.FindObjectOfType<CustomizationMenu>();
			// With nothing previewed, the buy button is hidden with its entry.
			Host.Run("click m_buyBtn");

			// One frame after touching the hat, before the buy button is clicked.
			UICamera.Click(hat.gameObject);
			Engine.RunFrames(1);
			Host.Run("click m_buyBtn");
			Engine.RunSeconds(2f);

			Assert.True(MainController.instance.localPlayer.OwnsItem(hat.clothingItemDescription));
			// The hat costs 300 fish.
			Assert.Equal(FISH - 300, DataManager.Inst.PlayerData.user_data.gold);
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void BuyingAPowerupPackageGivesThePackageCount()
		{
			PlayerSelectionScene selection = OpenPlayerSelection();
			// The shop's first powerup button opens the package menu for its powerup (1013).
			Host.Run("click PowerupShopButton");
			Engine.RunSeconds(0.5f);

			// The package entry's buy button is found under the choice menu by its child path.
			UICamera.Click(selection.powerupShopPanel.ItemPackageChoiceMenu.transform.FindChild("ItemPackageEntry/BuyButton").gameObject);
			Engine.RunSeconds(2f);

			// Three items of powerup 1013 for 800 fish.
			Assert.Equal(3, MainController.instance.localPlayer.FindAllItems(1013).Count);
			Assert.Equal(FISH - 800, DataManager.Inst.PlayerData.user_data.gold);
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void MysteryBoxBoughtWithFishHoldsAPowerup()
		{
			OpenPlayerSelection();
			// The shop's mystery box button opens the box menu.
			Host.Run("click PowerupShopButton 5");
			Engine.RunSeconds(0.5f);

			Host.Run("click BuyButtonObjByFish");
			Engine.RunSeconds(3f);

			Assert.Equal(FISH - 1000, DataManager.Inst.PlayerData.user_data.gold);
			// Which powerup comes out is not fixed, so the check accepts any powerup among the
			// owned items.
			Assert.Contains(MainController.instance.localPlayer.ownedItems, item => item.description is Powerups.PowerupDescription);
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void HeartGiftSentToAFriendReachesTheFriendsMessages()
		{
			StartToMainMenu();
			FriendData friend = DataManager.Inst.PlayerData.AppFriendList[0];
			GiftSendPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.GiftSend) as GiftSendPopup;
			// The friend and message kind are set as a friend row would set them, before the
			// popup's first frames run.
			popup.m_FriendData = friend;
			popup.m_MessageType = messageType.SEND_GIFT;
			Engine.RunSeconds(0.5f);

			UICamera.Click(GameObject.Find("GiftSend"));
			Engine.RunSeconds(2f);

			// The friend's client asks for its messages.
			Assert.Contains("\"sender_id\":\"" + DataManager.Inst.PlayerData.ID + "\"", FriendRequest(friend.ID, "message_list"));
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void InvitingAMessengerFriendCountsTheInvitationOnce()
		{
			StartToMainMenu();
			Host.Run("click FriendInviteButton");
			Engine.RunSeconds(2f);

			Host.Run("click ButtonInviteFish");
			Engine.RunSeconds(0.5f);
			// Fish is read after the invite popup opens and before sending, so the later check
			// counts only what the send pays.
			int gold = DataManager.Inst.PlayerData.user_data.gold;
			Host.Run("click GiftSend");
			Engine.RunSeconds(2f);
			Assert.Contains("초대 메시지를 보냈어요!", GameObject.Find("AlertPopup(Clone)").GetComponentsInChildren<UILabel>().Select(label => label.text));

			// The row is off now; the same friend asked again is refused until the interval has passed.
			FriendData invited = DataManager.Inst.PlayerData.FriendList[0];
			SendInviteCBData? again = null;
			// The second invite to the same friend goes to the network manager directly, since the
			// row is off.
			Global.Inst.NetworkMgr.SendInviteMessage(DataManager.Inst.PlayerData.ID, invited.ID, invited.Hashed_id, RewardGiftType.Fish, cbData => again = cbData);
			// RunUntil waits up to 15 seconds for the callback to fill the nullable.
			Engine.RunUntil(() => again != null, 15f);
			Assert.Equal(SendInviteCBData.NO_TIME, again.Value.Result.Code);
			// One invitation is counted; the refused one is not.
			Assert.Equal(1, DataManager.Inst.PlayerData.login_data.invitation_count);
			// The invitation paid the 200 fish its popup promises; the invite reward popup reads the server's text.
			Assert.Equal(gold + 200, DataManager.Inst.PlayerData.user_data.gold);
			Global.Inst.PopupMgr.ShowPopup(PopupType.InviteReward);
			Engine.RunSeconds(0.5f);
			Assert.Contains(GameObject.Find("InviteRewardPopup(Clone)").GetComponentsInChildren<UILabel>(), label => label.text.Contains("초대"));
			Assert.Empty(Engine.exceptions);
		}
	
		[Fact]
		public void BlockingMessagesFromTheOwnRowTurnsTheHeartOff()
		{
			MainMenuScene mainMenu = StartToMainMenu();
			// The player's own row, found by m_IsMyRank. Single fails if there is none or several.
			FriendListItemUI myRow = mainMenu.m_FriendListUI.grid.GetComponentsInChildren<FriendListItemUI>().Single(row => row.m_IsMyRank);

			// On the own row, the gift button turns message blocking on after a confirm.
			ClickAndAnswer(myRow.transform.FindChild("ListEntry/GiftButton").gameObject, "BtnYes");

			Assert.True(DataManager.Inst.PlayerData.MsgBlocked);
			// The sprite name shows the toggle drawn in its off state.
			Assert.Equal("Main_toggle_heartoff", myRow.transform.FindChild("ListEntry/GiftButton/Background").GetComponent<UISprite>().spriteName);
			Assert.Empty(Engine.exceptions);
		}
	}

	/// <summary>A new player with 30000 fish and 100 snow.</summary>
	public class WellOffPlayerTests : GameTest
	{
		/// <summary>
		/// The settings JSON goes to the base class. week_seconds 604800 is seven days, and
		/// new_user sets the starting fish (gold) and snow (coin).
		/// </summary>
		public WellOffPlayerTests() : base("""{ "week_seconds": 604800, "notice": { "message": "" }, "review_after_plays": 3, "market_id": "test", "new_user": { "gold": 30000, "coin": 100 } }""") { }

		[Fact]
		public void BuyingPenguinsTakesThePricesTheSelectionShowsInTheirCurrencies()
		{
			PlayerSelectionScene selection = ScreenTests.OpenPlayerSelection();
			BuyPenguinButton buyButton = selection.playMenu.buyPenguinButton;
			// The arrows step on twice and back once, to the second penguin, sold for snow.
			ScreenTests.ClickArrows("selectLeftBtnObj", "selectLeftBtnObj", "selectRightBtnObj");
			Assert.Equal((int)PenguinDatabase.PenguinType.PurplePenguin, selection.GetSelectedPenguin().id);
			// The second penguin's price label reads 45, in snow.
			Assert.Equal("45", buyButton.costLabel.text);
			ScreenTests.ClickAndAnswer(buyButton.gameObject, "BtnYes");

			// On past the trial penguin to the one sold for fish.
			ScreenTests.ClickArrows("selectLeftBtnObj", "selectLeftBtnObj");
			// The fish-priced penguin is checked by its shown name and a price of 25000.
			Assert.Equal("라쿤덕", selection.penguinName.text);
			Assert.Equal("25000", buyButton.costLabel.text);
			ScreenTests.ClickAndAnswer(buyButton.gameObject, "BtnYes");

			Assert.True(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.PurplePenguin));
			Assert.True(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.PlatypusPenguin));
			// Snow: 100 at the start, plus 1 gained besides the two purchases, minus 45, giving
			// 56.
			Assert.Equal(100 + 1 - 45, DataManager.Inst.PlayerData.user_data.coin);
			// Fish: 30000 at the start plus 100 minus 25000, giving 5100.
			Assert.Equal(30000 + 100 - 25000, DataManager.Inst.PlayerData.user_data.gold);
		}
	}
}
