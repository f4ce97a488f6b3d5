/*
 * One powerup slot in the shop grid. The panel assigns a description through
 * SetPowerupDescription. Refresh shows the slot's name, icon and owned count, and adds any powerup
 * the player already owns to the shared MainGame.preselectedPowerups list, which also decides the
 * selected background. Clicking routes two special ids to the panel's mystery and booster list
 * menus and all other ids to its package choice menu. Awake must run before Refresh, since it
 * caches the local player and the name label.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerupShopButton : PurchaseMenuElement {
    private const string CONFIRM_BUY_FISH = "아이템 구매를 위한 물고기가 부족합니다.\n물고기를 구매하시겠어요?";

    private FishShopPopup.FishShopDelegate m_FishBuyCallBack;

    public Powerups.PowerupDescription powerupDescription;

    private UILabel m_nameObj;


    public UISprite iconSprite;
    public UISprite buttonBackgroundSprite;

    public GameObject inventoryCount;
    public UILabel inventoryCountLabel;

    public string selectedSprite;

    public AudioClip buyAudioClip;
    public AudioClip selectAudioClip;
	public AudioClip cancelAudioClip;

    [HideInInspector]
    public PowerupShopPanel parentShopPanel;

    /// <summary>
    /// Background sprite captured in Awake so RefreshSelectBackground can restore it after the
    /// selected sprite was shown.
    /// </summary>
    string defaultBackgroundSprite;
    LocalPlayer localPlayer;
    /// <summary>
    /// Result of the last FindAllItems call; RefreshInventoryCount reads it, so it is only valid
    /// after Refresh ran with a description.
    /// </summary>
    List<Item.BaseItem> ownedPowerupItems;
    Item.BaseItem ownedPowerupItem;

    public int ID;

    void Awake() {
        FindGameObjects();
        InitUIControls();
    }

    public void OnEnable() {
        Refresh();
    }

    void FindGameObjects() {
        localPlayer = MainController.instance.localPlayer;
        m_nameObj = transform.FindChild("Name").GetComponent<UILabel>();
    }

    void InitUIControls() {
        defaultBackgroundSprite = buttonBackgroundSprite.spriteName;
    }

    public void SetPowerupDescription(Powerups.PowerupDescription powerupDescription)
    {
        this.powerupDescription = powerupDescription;
        this.ID = powerupDescription.id;
        
        // A non-empty discount text shows the optional scaleMark child and plays its animation; an
        // empty one hides it.
        if(powerupDescription.discount != string.Empty)
        {
            //better bye coin display exeption
            Transform scaleMark = transform.FindChild("scaleMark");
            if(scaleMark != null) 
            {
                scaleMark.gameObject.SetActive(true);
                scaleMark.animation.Play();
            }            
        }
        else
        {
            //better bye coin display exeption
            Transform scaleMark = transform.FindChild("scaleMark");
            if(scaleMark != null) 
            {
                scaleMark.gameObject.SetActive(false);
            } 
        }
        Refresh();
    }

    public void Refresh()
    {
        if(powerupDescription != null)
        {
            m_nameObj.text = Utils.LocalizationUtils.Get(this.powerupDescription.name);

            iconSprite.spriteName = powerupDescription.iconName;
            iconSprite.MakePixelPerfect();

            ownedPowerupItems = localPlayer.FindAllItems(powerupDescription.id);

            // Owned powerups are preselected automatically; the IsSelected check keeps a second
            // Refresh from adding the same description twice.
            if(ownedPowerupItems.Count > 0 && !IsSelected())
            {
                MainGame.preselectedPowerups.Add(powerupDescription);
            }
            RefreshSelectBackground();
            RefreshInventoryCount();
        }
    }

    void RefreshSelectBackground()
    {
        if(IsSelected())
        {
            SetButtonBackgroundSprite(selectedSprite);
        }
        else
        {
            SetButtonBackgroundSprite(defaultBackgroundSprite);
        }
    }

    void RefreshInventoryCount()
    {
        // Example: three owned items show the badge with 3, while zero hides it.
        int count = ownedPowerupItems.Count;
        if(count > 0)
        {
            inventoryCount.SetActive(true);
            inventoryCountLabel.text = count.ToString();
        }
        else
        {
            inventoryCount.SetActive(false);
        }
    }

    public bool IsSelected()
    {
        // Selection lives in the static list shared with PowerupShopPanel and StartButton rather
        // than on this button.
        return MainGame.preselectedPowerups.Contains(powerupDescription);
    }

    public bool IsAffordable()
    {
        return localPlayer.CanAffordItem(powerupDescription);
    }
    
    public bool CanPurchase()
    {
        // Purchasable only when affordable and the player owns no item of the PowerupDescription
        // type at all, not just this one.
        return IsAffordable() && !localPlayer.OwnsItemWithDescriptionType<Powerups.PowerupDescription>();
    }



    private void ProcessServerError(string errorMsg)
    {
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        popup.SetMessageText(errorMsg);
        // Dismissing the alert shows the loading screen, returns to the login scene and forces a
        // garbage collection.
        popup.SetDelegate(ProcessServerErrorDele);
    }
    private void ProcessServerErrorDele()
    {
        Global.Inst.LoadingUI.Show(true);
        MainController.instance.SetRootScene("scenes/LoginScene");
        System.GC.Collect();
    }

    public void ConfirmBuyFishDele(bool isYes)
    {
        if (isYes)
        {
            FishShopPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop) as FishShopPopup;
            if (m_FishBuyCallBack != null)
            {
                // Without a stored callback the fish shop opens with no delegate.
                popup.SetDelegate(m_FishBuyCallBack);
            }
        }
    }


    public void OnClick()
    {
        if (powerupDescription.id == 11000)
        {
            if (parentShopPanel.mysteryItemListMenu != null)
            {
                parentShopPanel.mysteryItemListMenu.menuBase.Activate();
            }
        }
        else if(powerupDescription.id == 11001)
        {
            if (parentShopPanel.boosterItemListMenu != null)
            {
                parentShopPanel.boosterItemListMenu.menuBase.Activate();
            }
        }
        else
        {
            parentShopPanel.OpenItemPackageChoiceMenu(powerupDescription);
        }
    }

    void SetButtonBackgroundSprite(string spriteName)
    {
        buttonBackgroundSprite.spriteName = spriteName;
    }
}
