/*
 * Builds the clothing grid for the penguin selected in the player selection scene and coordinates
 * its entries. SetSelectedPenguinDescription runs on Start, on each later enable, and on each
 * penguinSelectEvent while the menu is enabled. It cancels any preview, destroys the old entries,
 * applies shop prices, creates one ClothingItemEntry per clothing description and repositions the
 * grid. Entries call back into the lookup and cancel methods so that a worn or previewed item is
 * cancelled before another is chosen.
 */
using System.Collections.Generic;

using UnityEngine;

public class CustomizationMenu : MonoBehaviour
{
	public GameObject clothingItemButtonPrefab;

	private UIGrid grid;
	private UIDraggablePanel draggablePanel;
	private PenguinSelectionMenu _penguinSelectionMenu;
	private bool started;
	
	private ClothingItemEntry[] clothingItemEntries;
	public SelectionPenguinController selectedPenguinController;
	
	public Transform m_buyBtnEntry;
	public Transform m_transbuyBtn;
	public GameObject m_commingSoon;
	public ClothingItemBuyButton m_buyBtn;
	public UILabel costLabel;
	public GameObject m_img_bg;
	
	public void SetBuyButtonActive(bool active)
	{
		m_buyBtnEntry.gameObject.SetActive(active);
	}
	
	private void Start()
	{		
		draggablePanel = GetComponentInChildren<UIDraggablePanel>();
		grid = GetComponentInChildren<UIGrid>();
		SetSelectedPenguinDescription(playerSelectionScene.GetSelectedPenguin());
		started = true;
	}
	
	private void OnEnable()
	{
		// Unity's first OnEnable runs before Start has found the grid, so rebuilding waits until
		// started is set.
		if (started)
		{
			SetSelectedPenguinDescription(playerSelectionScene.GetSelectedPenguin());
		}
		// Subscribed here and removed in OnDisable, so penguin changes rebuild the grid only while
		// the menu is enabled.
		playerSelectionScene.penguinSelectEvent += OnPenguinSelectEvent;
		if (playerSelectionScene.GetSelectedPenguin().id >= 2090)
		{
			m_img_bg.SetActive( false );
		}
		else
		{
			m_img_bg.SetActive( true );
		}
		
		SetBuyButtonActive( false );
	}
	
	private void OnDisable()
	{
		// Redrawing the penguin on disable undoes any part visibility that a preview left behind.
		RefreshSelectedPenguinParts();
		playerSelectionScene.penguinSelectEvent -= OnPenguinSelectEvent;
	}

	public PlayerSelectionScene playerSelectionScene
	{
		get
		{
			return penguinSelectionMenu.playerSelectionScene;
		}
	}
	
	public PenguinSelectionMenu penguinSelectionMenu
	{
		get
		{
			if (_penguinSelectionMenu == null)
			{
				_penguinSelectionMenu = GetComponent<PenguinSelectionMenu>();
			}
			
			return _penguinSelectionMenu;
		}
	}
	
	private void OnPenguinSelectEvent(PenguinDescription penguinDescription)
	{
		SetSelectedPenguinDescription(penguinDescription);
	}

	public void SetSelectedPenguinDescription(PenguinDescription selectedPenguinDescription)
	{
		CancelPreviewingClothingItem();
		
		selectedPenguinController = playerSelectionScene.GetSelectoinPenguinController();

		// Immediate destruction removes the old entries before new ones are added, so Reposition
		// sees only the new children.
		Utils.GameObjectUtils.DestroyAllChildrenImmediate(grid.transform);
		
		List<ClothingItemDescription> clothingItemDescriptions = ClothingItemDatabase.GetClothingItemDescriptionsForPenguin(selectedPenguinDescription.id);
		this.clothingItemEntries = new ClothingItemEntry[clothingItemDescriptions.Count];
		
		for (int i = 0; i < clothingItemDescriptions.Count; i++)
		{
			// A shop price replaces the description cost when the shop item id equals the
			// description id plus 10000; for example, description id 7 matches shop item 10007.
			// The first match wins, and with no match the stored cost is kept.
			for (int j = 0; j < DataManager.Inst.PlayerData.shop_info.sItemclothing.Length; j++)
			{
				if( clothingItemDescriptions[i].id + 10000
				   == DataManager.Inst.PlayerData.shop_info.sItemclothing[j].item_id)
				{
					clothingItemDescriptions[i].purchasable.cost = DataManager.Inst.PlayerData.shop_info.sItemclothing[j].price;
					break;
				}
			}

			GameObject clothingItemEntryObject = Utils.GameObjectUtils.InstantiateGameObject(clothingItemButtonPrefab, grid.transform);
			ClothingItemEntry entry = clothingItemEntryObject.GetComponent<ClothingItemEntry>();
			// Must be set before LateAwake, whose Refresh and SetBuyButtonActive calls read the
			// buy button through this menu.
			entry.customizationMenu = this;
			entry.LateAwake();
			entry.SetClothingItemDescription(clothingItemDescriptions[i]);
			clothingItemEntries[i] = entry;
		}

		ResetPosition();
	}

	private void OnPenguinUnlocked(PenguinDescription penguinDescription)
	{
	}

	public void ResetPosition()
	{
		grid.Reposition();
	}

	public void RefreshSelectedPenguinParts()
	{
		selectedPenguinController.RefreshPenguinParts();
	}
	
	public ClothingItemEntry GetPreviewingClothingItemEntry()
	{
		if (clothingItemEntries != null)
		{
			foreach (ClothingItemEntry entry in clothingItemEntries)
			{
				if (entry.IsPreviewing() == true)
				{
					return entry;
				}
			}
		}
		
		return null;
	}

	public ClothingItemEntry GetSelectedClothingItemEntry()
	{
		// Returns the first entry whose item the local player wears, or null when none is worn.
		foreach (ClothingItemEntry entry in clothingItemEntries)
		{
			if (entry.IsSelected() == true)
			{
				return entry;
			}
		}
		
		return null;
	}

	public void CancelPreviewingClothingItem()
	{
		ClothingItemEntry entry = GetPreviewingClothingItemEntry();
		if (entry != null)
		{
			entry.Cancel();
		}
	}
	
	public void DeselectSelectedClothingItem()
	{
		ClothingItemEntry entry = GetSelectedClothingItemEntry();
		if (entry != null)
		{
			entry.Cancel();
		}
	}
}
