/*
 * Buys an extra life during a run. A click compares the player's coin with the cost: too little
 * offers the snow shop; otherwise a revival request is sent while the loading UI is shown. On
 * success the callback adds the item, closes the popup, reports achievement 63 and resumes the
 * game. Code 208 offers the snow shop. Any other error shows an alert; dismissing it asks whether
 * to retry, where yes resends the same request and no returns to the main menu scene.
 */
using UnityEngine;

public class ExtraLifePopupMenuBuyButton : PurchaseMenuElement
{
	
	private const string CONFIRM_BUY_SNOW = "아이템 구매를 위한 눈꽃이 부족합니다.\n눈꽃을 구매하시겠어요?";
	private const string MSG_CONFIRM_RELOAD = "다시 시도 하시겠습니까?";
	
	private SnowShopPopup.SnowShopDelegate m_SnowBuyCallBack;
	
	public ExtraLifePopupMenu extraLifePopupMenu;
	public MenuBase showConfirmationPopup;
	public AudioClip buttonPressSound;

	public void ConfirmBuySnowDele( bool isYes )
	{
		if ( isYes == true )
		{
			SnowShopPopup snowShopPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.SnowShop ) as SnowShopPopup;
			if( m_SnowBuyCallBack != null )
			{
				snowShopPopup.SetDelegate( m_SnowBuyCallBack );
			}
		}
	}

	private void ProcessServerError(string errorMsg)
	{
		AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
		alertPopup.SetMessageText( errorMsg );
		alertPopup.SetDelegate( new AlertPopup.AlertPopupDelegate( ProcessServerErrorDele ) );
	}
	
	private void ProcessServerErrorDele()
	{
		ConfirmPopup confirmPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Confirm ) as ConfirmPopup;
		confirmPopup.SetMessageText( MSG_CONFIRM_RELOAD );
		confirmPopup.SetDelegate( new ConfirmPopup.ConfirmPopupDelegate( ReloadConfirmDele ) );
	}
	
	private void ReloadConfirmDele( bool reload )
	{
		if( reload )
		{
			Global.Inst.LoadingUI.Show( true );
			
			// Resends the same request as OnClick, so its arguments stay identical to a first
			// attempt.
			Global.Inst.NetworkMgr.BuyRevival( DataManager.Inst.PlayerData.ID, DataManager.Inst.PlayerData.shop_info.sItemRevival[0].price_type, extraLifePopupMenu.GetCost(), MainGame.instance.extraLifeUsed, BuyRevivalCallback );
		}
		else
		{
			Global.Inst.LoadingUI.Show( false );
			MainController.instance.SetRootScene( "Scenes/MainMenuScene" );
		}
    }
	
	private void OnClick()
	{
		if( DataManager.Inst.PlayerData.user_data.coin < extraLifePopupMenu.GetCost() )
		{
			ConfirmPopup confirmPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Confirm ) as ConfirmPopup;
			confirmPopup.SetMessageText( CONFIRM_BUY_SNOW );
			confirmPopup.SetDelegate( new ConfirmPopup.ConfirmPopupDelegate( ConfirmBuySnowDele ) );
		}
		else
		{
			Global.Inst.LoadingUI.Show( true );
			
			// Uses the price type of the first revival shop entry and passes extraLifeUsed, the
			// same value GetCost uses to price this purchase.
			Global.Inst.NetworkMgr.BuyRevival( DataManager.Inst.PlayerData.ID, DataManager.Inst.PlayerData.shop_info.sItemRevival[0].price_type, extraLifePopupMenu.GetCost(), MainGame.instance.extraLifeUsed, BuyRevivalCallback );
		}
	}

	private void useRevivalPowerups()
	{
		foreach (Achievements.Achievement achievement in MainController.instance.localPlayer.achievementManager.achievements)
		{
			// Every achievement with id 63 is reported complete after a revival purchase.
			if (achievement.id == "63")
			{
				achievement.ReportComplete();
			}
		}
	}

	private void BuyRevivalCallback( BuyRevivalCBData cbData )
	{
		// The loading UI is hidden before any branch, so each later popup appears without it.
		Global.Inst.LoadingUI.Show( false );
		
		if( cbData.Result.Code == 0 )
		{
			LocalPlayer localPlayer = MainController.instance.localPlayer;
			
			Item.BaseItem item = extraLifePopupMenu.inGameExtraLifeDescription.CreateItem();
			localPlayer.AddItem(item);

			// The popup is deactivated before OnExtraLifePopupCompleted, the same order the cancel
			// button uses.
			menuBase.Deactivate();
			
			useRevivalPowerups();
			
			MainGame.instance.OnExtraLifePopupCompleted();
			if (purchaseMenuBase.defaultBuyAudioClip != null)
			{
				NGUITools.PlaySound(purchaseMenuBase.defaultBuyAudioClip);
			}
			
			// The distance passes through SnapToValue with 100 before logging. Both parameters
			// must be added before LogEvent.
			AnalyticManager.AddEventParam("Distance", Utils.MathUtils.SnapToValue(MainGame.instance.distance, 100).ToString());
			AnalyticManager.AddEventParam("Count", MainGame.instance.extraLifeUsed.ToString());
			AnalyticManager.LogEvent("IngameExtraLifePurchased");
		}
		else
		{
			if( cbData.Result.Code == 208 )
			{
				ConfirmPopup confirmPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Confirm ) as ConfirmPopup;
				confirmPopup.SetMessageText( "눈꽃이 부족합니다.\n충전하시겠어요?" );
				confirmPopup.SetDelegate( new ConfirmPopup.ConfirmPopupDelegate( ConfirmBuySnowDele ) );
			}
			else
			{
				ProcessServerError(cbData.Result.Message);
			}
		}
	}
}
