using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests : GameTest
	{
		[Fact]
		public void StartReachesTheMainMenuWithThePlayersDataAndTheDailyReward()
		{
			MainMenuScene mainMenu = StartToMainMenu();

			Assert.NotNull(mainMenu);
			Assert.Equal("10000000000000004", DataManager.Inst.PlayerData.ID);
			Assert.Equal(FISH, DataManager.Inst.PlayerData.user_data.gold);
			Assert.Equal(5, DataManager.Inst.PlayerData.user_data.heart);
			Assert.True(MainController.instance.localPlayer.OwnsItem((int)PenguinDatabase.PenguinType.RedPenguin));
			Assert.NotNull(GameObject.Find("DailyRewardPopup(Clone)"));
			Assert.Empty(Engine.exceptions);
		}
	}
}
