/*
 * Owns the powerup shop grid and the shared selection state. InitItem hands each shop button its
 * description and a back reference, and the buttons call back into the panel to open the package
 * choice, mystery or booster menus. StartButton uses RefreshPowerupButton to rebuild the selection
 * after a failed start. Prices come from GetPowerupCost, which applies a percentage discount from
 * the player's upgrade before PurchasePowerupItem passes the cost to the local player.
 */
using UnityEngine;

public class PowerupShopPanel : MonoBehaviour {
    public UIGrid grid;
    public GameObject[] powerupShopButtons;

    public MysteryBoxMenu mysteryBoxMenu;
    public PackageChoiceMenu ItemPackageChoiceMenu;

    public MysteryItemListMenu mysteryItemListMenu;
    public BoosterItemListMenu boosterItemListMenu;

    public int multiPowerupUpgradeDescriptionId = 310;

    /// <summary>
    /// While this stays true, CanSelectMorePowerup ignores the upgrade-based selection limit.
    /// </summary>
    bool alwayMultiSelected = true;

    public void OpenItemPackageChoiceMenu(Powerups.PowerupDescription powerupDescription)
    {
        if (ItemPackageChoiceMenu != null)
        {
            ItemPackageChoiceMenu.SetItemUI(powerupDescription);
            ItemPackageChoiceMenu.menuBase.Activate();
        }
    }

    void Start()
    {
        // Assigned unconditionally, so mysteryItemListMenu must be set in the inspector.
        mysteryItemListMenu.parentShopPanel = this;

        if (ItemPackageChoiceMenu != null)
        {
            ItemPackageChoiceMenu.InitUIObject();
        }
    }
    public void InitItem()
    {
        Powerups.PowerupDescription[] powerupDescriptions = PowerupGenerator.GetInShopPowerupDescriptions();

        // Clearing first means owned powerups are re-added by each button's Refresh, leaving only
        // owned items selected.
        MainGame.preselectedPowerups.Clear();

        for (int i = 0; i < powerupDescriptions.Length; i++)
        {
            // Descriptions beyond the button count are dropped: 5 descriptions with 4 buttons fill
            // 4 slots, and buttons without a description keep their previous state.
            if (i < powerupShopButtons.Length)
            {
                PowerupShopButton shopButton = powerupShopButtons[i].GetComponent<PowerupShopButton>();

                shopButton.parentShopPanel = this;

                shopButton.SetPowerupDescription(powerupDescriptions[i]);
            }
        }
    }

    public PowerupShopButton FindPowerups(int id)
    {
        // Returns the first child button whose description has the given id, or null when none
        // match.
        PowerupShopButton[] elements = GetComponentsInChildren<PowerupShopButton>();
        foreach(PowerupShopButton element in elements)
        {
            if(element.powerupDescription != null && element.powerupDescription.id == id)
            {
                return element;
            }
        }
        return null;
    }
     
    public void ResetPosition()
    {
        grid.Reposition();
    }

    public void RefreshPowerupButton()
    {
        MainGame.preselectedPowerups.Clear();

        PowerupShopButton[] elements = GetComponentsInChildren<PowerupShopButton>();
        foreach(PowerupShopButton element in elements)
        {
            element.Refresh();
        }
    }

    public bool SelectPowerup(Powerups.PowerupDescription powerupDescription)
    {
        // Adds without a duplicate check, so selecting the same description twice stores it twice.
        bool canSelect = CanSelectMorePowerup();
        if(canSelect)
        {
            MainGame.preselectedPowerups.Add(powerupDescription);
        }
        return canSelect;
    }

    public bool CanSelectMorePowerup()
    {
        return alwayMultiSelected || GetMaxPowerupSelectCount() > MainGame.preselectedPowerups.Count;
    }

    public int GetMaxPowerupSelectCount()
    {
        // Defaults to one selectable powerup when the player lacks the upgrade or its latest
        // MultiPowerupUpgradeComponent.
        int result = 1;
        
        Upgrades.Upgrade upgrade = MainController.instance.localPlayer.GetUpgrade(multiPowerupUpgradeDescriptionId);

        if (upgrade != null)
        {
            Upgrades.Descriptions.MultiPowerupUpgradeComponent upgradeComponent = upgrade.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.MultiPowerupUpgradeComponent>();

            if (upgradeComponent != null)
            {
                result = upgradeComponent.powerupCount;
            }
        }

        return result;
    }

    public Item.BaseItem PurchasePowerupItem(Powerups.PowerupDescription powerupDescription)
    {
        Item.BaseItem purchaseItem = powerupDescription.CreateItem();
        
        // Returns null when the purchase is refused, so callers must check the result before using
        // the item.
        if(MainController.instance.localPlayer.PurchaseItem(purchaseItem, GetPowerupCost(powerupDescription)))
        {
            return purchaseItem;
        }
        return null;
    }

    public Item.BaseItem PurchasePowerupItem(Powerups.PowerupDescription powerupDescription, bool isNotAdd)
    {
        Item.BaseItem purchaseItem = powerupDescription.CreateItem();

        // Same as the other overload, with isNotAdd passed through to PurchaseItem.
        if (MainController.instance.localPlayer.PurchaseItem(purchaseItem, GetPowerupCost(powerupDescription), isNotAdd))
        {
            return purchaseItem; 
        }
        return null;
    }

    public bool CanAffordPowerupItem(Powerups.PowerupDescription powerupDescription)
    {
        return MainController.instance.localPlayer.CanAffordCoins(GetPowerupCost(powerupDescription));
    }


    public int GetPowerupCost(Powerups.PowerupDescription powerupDescription)
    {
        float discountPercentage = 0f;
        
        // The discount is read from the same upgrade id as the selection limit, using its
        // DiscountUpgradeComponent.
        Upgrades.Upgrade upgrade = MainController.instance.localPlayer.GetUpgrade(multiPowerupUpgradeDescriptionId);

        if (upgrade != null)
        {
            Upgrades.Descriptions.DiscountUpgradeComponent upgradeComponent = upgrade.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.DiscountUpgradeComponent>();

            if (upgradeComponent != null)
            {
                discountPercentage = upgradeComponent.percentage;
            }
        }
        
        int cost = (int)powerupDescription.cost;
        if(discountPercentage > 0f)
        {
            // Example: a cost of 150 at 15% removes floor(22.5) = 22, giving 128; the cast above
            // already dropped any fraction of the base cost.
            cost -= Mathf.FloorToInt(cost * discountPercentage / 100f);
        }
        return cost;
    }
}
