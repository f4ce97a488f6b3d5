/*
 * Buys the first snow pack from the snow shop popup against the game server, once with the store's
 * payment left unpaid and once forced to paid through a private static flag on GoogleIAB. The
 * unpaid purchase must leave the snow balance unchanged without exceptions. The paid one must be
 * granted by the server and consumed in the store.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PurchaseTests : GameTest
	{
		/// <summary>
		/// Half a second lets the popup open before buying, and three seconds let the store and
		/// server round trip finish.
		/// </summary>
		static SnowShopPopup BuyFirstSnowPack()
		{
			SnowShopPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.SnowShop) as SnowShopPopup;
			Engine.RunSeconds(0.5f);
			popup.BuyItem(DataManager.Inst.GetShopItemList(ShopItemType.Snow)[0]);
			Engine.RunSeconds(3f);
			return popup;
		}

		[Fact]
		public void SnowPurchaseOnTheStartEndsUnpaidWithNothingGranted()
		{
			StartToMainMenu();

			BuyFirstSnowPack();

			Assert.Equal(SNOW, DataManager.Inst.PlayerData.user_data.coin);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void PaidSnowPurchaseIsGrantedByTheServerAndConsumed()
		{
			// The flag is static, so the finally resets it; otherwise the tests that follow would
			// run with paid purchases.
			FieldInfo paid = typeof(GoogleIAB).GetField("s_Paid", BindingFlags.NonPublic | BindingFlags.Static);
			paid.SetValue(null, true);
			try
			{
				StartToMainMenu();
				bool consumed = false;
				GoogleIABManager.consumePurchaseSucceededEvent += purchase => consumed = true;

				BuyFirstSnowPack();

				// The first pack adds 11 snow to the starting SNOW.
				Assert.Equal(SNOW + 11, DataManager.Inst.PlayerData.user_data.coin);
				Assert.True(consumed);
			}
			finally
			{
				paid.SetValue(null, false);
			}
		}
	}
}
