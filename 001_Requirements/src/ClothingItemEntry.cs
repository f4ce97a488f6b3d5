/*
 * Drives one clothing button in the customization grid. Its state is kept in the background sprite
 * name: default, selected (item worn) or previewing (an unowned item shown on the penguin). A
 * click cancels a selected or previewing entry, wears an owned item, or previews an unowned one
 * and hands this entry to the shared buy button. CustomizationMenu creates each entry, sets
 * customizationMenu and calls LateAwake before SetClothingItemDescription, because Refresh and the
 * sprite methods read that field and the cached local player.
 */
using UnityEngine;

public class ClothingItemEntry : PurchaseMenuElement
{
	public ClothingItemDescription clothingItemDescription;
	public UILabel nameLabel;
	public UILabel costLabel;
	public GameObject buyButton;
	public GameObject lockIcon;
	public Transform iconContainer;
	public UISprite buttonBackgroundSprite;
	public AudioClip buyAudioClip;
	public AudioClip selectAudioClip;
	public AudioClip cancelAudioClip;
	public CustomizationMenu customizationMenu;
	
	public string selectedSprite = "Common_img_title_blue";
	public string previewSprite = "Shop_btn_preview";

	
	/// <summary>
	/// Captured in LateAwake before any state change and used to restore the button when a
	/// selection or preview is cancelled.
	/// </summary>
	private string defaultBackgroundSprite;
	private LocalPlayer localPlayer;
	/// <summary>
	/// Set at the end of LateAwake, so OnEnable does not call Refresh before the local player and
	/// the default sprite are cached.
	/// </summary>
	private bool isStart = false;

	public void LateAwake()
	{
		localPlayer = MainController.instance.localPlayer;
		defaultBackgroundSprite = buttonBackgroundSprite.spriteName;
		
		SetBuyButtonActive(false);
		Refresh();
		
		isStart = true;
	}
	
	public void OnEnable()
	{
		if (isStart == true)
		{
			Refresh();
		}
	}

	public void SetClothingItemDescription(ClothingItemDescription clothingItemDescription)
	{
		this.clothingItemDescription = clothingItemDescription;
		Refresh();		
	}

	public void Refresh()
	{
		buyButton = customizationMenu.m_buyBtnEntry.gameObject;

		if (clothingItemDescription != null)
		{
			nameLabel.text = Utils.LocalizationUtils.Get( clothingItemDescription.name );
			
			costLabel.text = clothingItemDescription.cost.ToString();
			customizationMenu.costLabel.text = clothingItemDescription.cost.ToString();
			
			// Old icon children are destroyed before a new icon is made, so repeated refreshes
			// leave at most that one icon. A null result from the database leaves the container
			// empty.
			Utils.GameObjectUtils.DestroyAllChildren(iconContainer);
			GameObject icon = GameObjectDatabase.instance.InstantiateGameObject( clothingItemDescription.iconName );
			if (icon != null)
			{
				Utils.GameObjectUtils.AttachGameObjectToParent(icon.transform, iconContainer, true);
			}
			
			if (IsSelected() == true)
			{
				SetButtonBackgroundSprite(selectedSprite);
			}
			else
			{
				SetButtonBackgroundSprite(defaultBackgroundSprite);
			}
			
			lockIcon.SetActive(false);
		}
	}
	
	public void RefreshLock()
	{
		// Owned items never show the lock. Unowned items show it only while the selected penguin
		// is locked.
		if (localPlayer.OwnsItem(clothingItemDescription) == false)
		{
			lockIcon.SetActive(customizationMenu.playerSelectionScene.IsSelectedPenguinLocked());
		}
		else
		{
			lockIcon.SetActive(false);
		}
	}
	
	public bool TryToSelect()
	{
		// Only owned items that are not yet worn get selected. Another worn entry of the menu and
		// any preview are cancelled first; then the item is added to the used items and the
		// penguin parts are redrawn.
		if (IsSelected() == false)
		{
			Item.BaseItem item = localPlayer.FindItem(clothingItemDescription);
			if (item != null)
			{
				// Deselect other clothing item 
				ClothingItemEntry entry = customizationMenu.GetSelectedClothingItemEntry();
				if (entry != null)
				{
					entry.Cancel();
				}
				customizationMenu.CancelPreviewingClothingItem();
				
				// Select this clothing item 
				localPlayer.AddUsedItem(item);
				
				customizationMenu.RefreshSelectedPenguinParts();
				
				SetButtonBackgroundSprite(selectedSprite);
				
				return true;
			}
		}
		return false;
	}
	
	public bool IsSelected()
	{
		return localPlayer.IsItemUsed( clothingItemDescription );
	}
	
	public bool IsAffordable()
	{
		return localPlayer.CanAffordItem(clothingItemDescription);
	}	
	
	public bool CanPurchase()
	{
		return(
			IsAffordable() && 
			localPlayer.OwnsItem(clothingItemDescription) == false
			);
	}

	/// <summary>
	/// Called after a successful server purchase. The item is added only if it is not owned yet, so
	/// a repeated call does not add it twice. The method returns true in every case.
	/// </summary>
	public bool TryToPurchase()
	{
		Item.BaseItem item = clothingItemDescription.CreateItem();
		if (MainController.instance.localPlayer.OwnsItem(item) == false)
		{
			MainController.instance.localPlayer.AddItem(item);
		}
		
		TryToSelect();

		SetBuyButtonActive(false);
		
		if (buyAudioClip != null)
		{
			NGUITools.PlaySound(buyAudioClip);
		}
		
		return true;
	}

	public void OnClick()
	{
		buyButton = customizationMenu.m_buyBtnEntry.gameObject;

		if (clothingItemDescription != null)
		{
			nameLabel.text = Utils.LocalizationUtils.Get( clothingItemDescription.name );

			costLabel.text = clothingItemDescription.cost.ToString();
			customizationMenu.costLabel.text = clothingItemDescription.cost.ToString();

			lockIcon.SetActive(false);
		}

		// The order of checks matters: a worn item is cancelled before the preview test, and
		// ownership is tested only when the entry is neither worn nor previewing.
		if (IsSelected() == true)
		{
			// Attempt to cancel this selected clothing item
			customizationMenu.CancelPreviewingClothingItem();
			Cancel();
			
			if (cancelAudioClip != null)
			{
				NGUITools.PlaySound(cancelAudioClip);
			}
		}
		else if (IsPreviewing() == true)
		{
			// Attempt to cancel previewing clothing selection
			Cancel();
			
			if (cancelAudioClip != null)
			{
				NGUITools.PlaySound(cancelAudioClip);
			}
		}
		else if (localPlayer.OwnsItem(clothingItemDescription) == true)
		{
			// 일반 물건 입음 

			// Attempt to select item
			if (TryToSelect() == true)
			{
				if (selectAudioClip != null)
				{
					NGUITools.PlaySound(selectAudioClip);
				}
			}
		}
		else
		{
			// Preview item

			// First, if there is previewing item, deselect it
			customizationMenu.DeselectSelectedClothingItem();
			// Also, if there is previewing item, cancel it
			customizationMenu.CancelPreviewingClothingItem();
			
			// A preview only changes part visibility on the penguin controller. Cancel later
			// restores the worn parts through RefreshSelectedPenguinParts.
			SelectionPenguinController controller = customizationMenu.playerSelectionScene.GetSelectoinPenguinController();
			ClothingItemEntry entryChange = customizationMenu.GetSelectedClothingItemEntry();

			if( entryChange != null )
			{
				controller.SetPenguinPartsVisible(entryChange.clothingItemDescription.partNames, false);
			}

			controller.SetPenguinPartsVisible(clothingItemDescription.partNames, true);

			SetBuyButtonActive(true);

			SetButtonBackgroundSprite( previewSprite );

			if (selectAudioClip != null)
			{
				NGUITools.PlaySound(selectAudioClip);
			}
		}
	}
	
	public void Cancel()
	{
		if (IsSelected() == true)
		{
			MainController.instance.localPlayer.RemoveUsedItem(clothingItemDescription);

			customizationMenu.RefreshSelectedPenguinParts();

			SetButtonBackgroundSprite( defaultBackgroundSprite );
		}
		else if (IsPreviewing() == true)
		{
			SetBuyButtonActive(false);
			
			customizationMenu.RefreshSelectedPenguinParts();

			SetButtonBackgroundSprite( defaultBackgroundSprite );
		}
	}

	/// <summary>
	/// Previewing is read from the background sprite name, so preview state changes together with
	/// SetButtonBackgroundSprite calls.
	/// </summary>
	public bool IsPreviewing()
	{
		return buttonBackgroundSprite.spriteName == previewSprite;
	}
	
	
	private void SetButtonBackgroundSprite(string spriteName)
	{
		// The lock icon is toggled only while the selected penguin is unlocked: it is shown for
		// the preview sprite and hidden for the selected and default sprites. For a locked penguin
		// it keeps its current state.
		if (customizationMenu.playerSelectionScene.IsSelectedPenguinLocked() == false)
		{
			if (spriteName == selectedSprite)
			{
				lockIcon.SetActive(false);
			}
			else if (spriteName == defaultBackgroundSprite)
			{
				lockIcon.SetActive(false);
			}
			else if (spriteName == previewSprite)
			{
				lockIcon.SetActive(true);
			}
		}
				
		buttonBackgroundSprite.spriteName = spriteName;
		buttonBackgroundSprite.MakePixelPerfect();
	}
	
	private void SetBuyButtonActive(bool active)
	{
		// Showing the button requires an unlocked penguin and registers this entry with the shared
		// buy button. Hiding it clears that registration and is skipped when no menu is set.
		if ( active )
		{
			if (customizationMenu.playerSelectionScene.IsSelectedPenguinLocked() == false)
			{
				customizationMenu.m_buyBtn.SetclothingItemEntry( this );
				buyButton.SetActive( active );
			}
		}
		else
		{
			if ( customizationMenu != null )
			{
				customizationMenu.m_buyBtn.SetclothingItemEntry( null );
				buyButton.SetActive(false);
			}
		}
	}
}
