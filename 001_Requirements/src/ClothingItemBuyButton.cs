/*
 * Buys the clothing item of the entry given through SetclothingItemEntry. A click compares the
 * player's gold with the item cost. Too little gold opens a confirm popup that can lead to the
 * fish shop; otherwise the loading UI is shown and a purchase request is sent. The network
 * callback applies the purchase to the entry, offers the fish shop again for result code 209, or
 * shows the server message, and hides the loading UI after each of these branches.
 */
using UnityEngine;

using System;

public class ClothingItemBuyButton : PurchaseMenuElement
{
	public ClothingItemEntry clothingItemEntry;

	private const string CONFIRM_BUY_FISH = "악세사리 구매를 위한 물고기가 부족합니다.\n물고기를 구매하시겠어요?";
	private const string CONFIRM_BUY_SNOW = "악세사리 구매를 위한 눈꽃이 부족합니다.\n눈꽃을 구매하시겠어요?";

	private FishShopPopup.FishShopDelegate m_FishBuyCallBack;

	private void Awake()
	{
	}

	public void SetclothingItemEntry( ClothingItemEntry tagetEntry )
	{
		clothingItemEntry = tagetEntry;
	}

	public void ConfirmBuyFishDele( bool isYes )
	{
		if ( isYes == true )
		{
			FishShopPopup fishShopPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.FishShop ) as FishShopPopup;
			if( m_FishBuyCallBack != null )
			{
				fishShopPopup.SetDelegate( m_FishBuyCallBack );
				
			}
		}
	}

	private void OnClick()
	{
		if( DataManager.Inst.PlayerData.user_data.gold < clothingItemEntry.clothingItemDescription.cost )
		{
			ConfirmPopup confirmPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Confirm ) as ConfirmPopup;
			confirmPopup.SetMessageText( CONFIRM_BUY_FISH );
			confirmPopup.SetDelegate( new ConfirmPopup.ConfirmPopupDelegate( ConfirmBuyFishDele ) );
		}
		else
		{
			Global.Inst.LoadingUI.Show( true );
			
			// The server item id is the description id plus 10000, so description id 5 is sent as
			// 10005. CustomizationMenu uses the same offset when it matches shop prices.
			Global.Inst.NetworkMgr.BuyClothing( DataManager.Inst.PlayerData.ID, 1, clothingItemEntry.clothingItemDescription.cost, clothingItemEntry.clothingItemDescription.id + 10000, BuyClothingItemCallback );
		}
	}

	private void BuyClothingItemCallback( buy_clothingCBData cbData )
	{
		if( cbData.Result.Code == 0 )
		{
			if( purchaseMenuBase.defaultBuyAudioClip != null )
			{
				NGUITools.PlaySound( purchaseMenuBase.defaultBuyAudioClip );
			}

			// TryToPurchase adds the item locally, wears it and hides the buy button, so local
			// state changes only after the server reports code 0.
			clothingItemEntry.TryToPurchase();

			if( cbData.notice_message != null && cbData.notice_message != String.Empty )
			{
				AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
				alertPopup.SetMessageText( cbData.notice_message );
			}
		}
		else if( cbData.Result.Code == 209 )
		{
			cbData.Result.Message = "물고기가 부족합니다.\n충전하시겠어요?";
            
			ConfirmPopup confirmPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Confirm ) as ConfirmPopup;
			confirmPopup.SetMessageText( cbData.Result.Message );
			confirmPopup.SetDelegate( new ConfirmPopup.ConfirmPopupDelegate( ConfirmBuyFishDele ) );
		}
		else
		{
			ProcessServerError(cbData.Result.Message);
		}
		Global.Inst.LoadingUI.Show( false );
	}

	private void ProcessServerError(string errorMsg)
	{
		AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
		alertPopup.SetMessageText( errorMsg );
	}
}
