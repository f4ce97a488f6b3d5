/*
 * Clicking opens the assigned upgrade menu through this element's menu, doing nothing when none is
 * assigned.
 */
using UnityEngine;

public class UpgradeButton : MenuElement {

    public MenuBase upgradeMenu;

    public void OnClick()
    {
        if (upgradeMenu != null)
        {
            menuBase.ActivateNextMenu(upgradeMenu, true, false);
        }
    }
}
