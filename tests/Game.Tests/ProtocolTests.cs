/*
 * Exercises the client's network manager against a fresh game server after starting to the main
 * menu. The tests cover character purchases paid in fish, and a gift sent by a friend's client
 * that is then listed and accepted. Each call reports through a callback, so the test steps the
 * engine until the callback has set its nullable answer and reads results only after the reply was
 * handled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ProtocolTests : GameTest
	{
		/// <summary>
		/// Turns BuyCharacter's callback into a return value. If no answer arrives within the 15
		/// seconds, answer stays null and .Value throws, failing the test.
		/// </summary>
		static BuyCharacterCBData Buy(int priceType, int price, int characterId)
		{
			BuyCharacterCBData? answer = null;
			Global.Inst.NetworkMgr.BuyCharacter(DataManager.Inst.PlayerData.ID, priceType, price, characterId, cbData => answer = cbData);
			Engine.RunUntil(() => answer != null, 15f);
			return answer.Value;
		}

		[Fact]
		public void BuyWithTooLittleFishAnswersNotEnoughGoldAndKeepsTheBalance()
		{
			StartToMainMenu();

			BuyCharacterCBData answer = Buy((int)ShopPaymentType.Fish, 99999, (int)PenguinDatabase.PenguinType.PurplePenguin);

			Assert.Equal(BuyCBData.NOT_ENOUGH_GOLD, answer.Result.Code);
			Assert.Equal(FISH, DataManager.Inst.PlayerData.user_data.gold);
			Assert.False(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.PurplePenguin));
		}

		[Fact]
		public void BuyWithEnoughFishTakesThePriceAndTheServerHandsTheCharacter()
		{
			StartToMainMenu();

			BuyCharacterCBData answer = Buy((int)ShopPaymentType.Fish, 3000, (int)PenguinDatabase.PenguinType.PurplePenguin);

			Assert.Equal(0, answer.Result.Code);
			// The balance drops by exactly the price: 5100 − 3000 = 2100 fish.
			Assert.Equal(FISH - 3000, DataManager.Inst.PlayerData.user_data.gold);
			Assert.True(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.PurplePenguin));
		}
	
		[Fact]
		public void GiftFromAFriendIsListedAndAcceptingItAddsAHeart()
		{
			StartToMainMenu();
			// The friend's client sends the gift.
			FriendRequest("10000000000000002", "send_message", ("friend_id", DataManager.Inst.PlayerData.ID), ("msg_type", ((int)messageType.SEND_GIFT).ToString()));

			// Listing fills PlayerData.GiftMessageDict, and Single then requires that exactly the
			// friend's one gift is in it.
			GiftMessageListCBData? listed = null;
			Global.Inst.NetworkMgr.GiftMessageList(DataManager.Inst.PlayerData, cbData => listed = cbData);
			Engine.RunUntil(() => listed != null, 15f);
			GiftMessageData message = DataManager.Inst.PlayerData.GiftMessageDict.Values.Single();
			MessageAcceptCBData? accepted = null;
			Global.Inst.NetworkMgr.ReceiveGiftMessage(DataManager.Inst.PlayerData.ID, message.MessageID, cbData => accepted = cbData);
			Engine.RunUntil(() => accepted != null, 15f);

			Assert.Equal("10000000000000002", message.SenderID);
			Assert.Equal(0, accepted.Value.Result.Code);
			// Accepting adds one heart, giving 6.
			Assert.Equal(6, DataManager.Inst.PlayerData.user_data.heart);
		}
	}
}
