/*
 * Clicking asks the UpgradeEntry found on this object or its parents, if any, to buy its next
 * upgrade.
 */
using UnityEngine;

public class BuyUpgradeButton : MonoBehaviour 
{
    public void OnClick()
    {
        UpgradeEntry upgradeEntry = Utils.GameObjectUtils.FindComponentInSelfAndParent<UpgradeEntry>(this.gameObject);

        if (upgradeEntry != null)
        {
            upgradeEntry.TryToPurchaseNextUpgrade();
        }
    }
}
