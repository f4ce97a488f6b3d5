/*
 * One powerup row in the upgrades menu. SetPowerup hides the row when the local player already
 * owns the powerup and otherwise fills its icon and its localized name and description. Clicking
 * the row opens the upgrades menu's cash menu.
 */
using UnityEngine;

public class PowerupEntryInUpgradeMenu : MenuElement {

    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public UISprite iconSprite;
    public Powerups.PowerupDescription powerupDescription;

    public void SetPowerup(Powerups.PowerupDescription powerupDescription)
    {
        this.powerupDescription = powerupDescription;
        
        if(MainController.instance.localPlayer.OwnsItem(powerupDescription.id))
        {
            base.gameObject.SetActive(false);
        }
        else
        {
            // A null icon name keeps the sprite already set on the row.
            if(powerupDescription.iconName != null)
            {
                iconSprite.spriteName = powerupDescription.iconName;
                iconSprite.MakePixelPerfect();
            }
            nameLabel.text = Utils.LocalizationUtils.Get(powerupDescription.name);
            descriptionLabel.text = Utils.LocalizationUtils.Get(powerupDescription.descriptionText);
        }



    }

    public UpgradesMenu upgradesMenu
    {
        get
        {
            // Null when the owning menu is not an UpgradesMenu.
            return this.menuBase as UpgradesMenu;
        }
    }

    void OnClick()
    {
        menuBase.ActivateNextMenu(upgradesMenu.cashMenu, true, false);
    }
}
