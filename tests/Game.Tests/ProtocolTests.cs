using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ProtocolTests : GameTest
	{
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
			Assert.Equal(5000, DataManager.Inst.PlayerData.user_data.gold);
			Assert.False(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.PurplePenguin));
		}

		[Fact]
		public void BuyWithEnoughFishTakesThePriceAndTheServerHandsTheCharacter()
		{
			StartToMainMenu();

			BuyCharacterCBData answer = Buy((int)ShopPaymentType.Fish, 3000, (int)PenguinDatabase.PenguinType.PurplePenguin);

			Assert.Equal(0, answer.Result.Code);
			Assert.Equal(2000, DataManager.Inst.PlayerData.user_data.gold);
			Assert.True(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.PurplePenguin));
		}
	}
}
