/*
 * Shows the new-user promotion menu unless the promotion is already claimed, in which case it
 * deactivates its object. On Start it shows the menu at once if the manager is ready; otherwise it
 * waits on the manager's readyEvent. Showing fills the menu and logo from the valid promotion,
 * then claims it and saves the game.
 */
using UnityEngine;

public class NewUserPromotion : MonoBehaviour
{
    public NewUserPromotionMenu newUserPromotionMenu;
    public NewUserPromotionLogo newUserPromotionLogo;

    void Start()
    {
        if (NewUserPromotionManager.HasClaimed())
        {
            gameObject.SetActive(false);
            return;
        }
        if (MainController.instance.newUserPromotionManager.IsReady())
        {
            ShowNewUserPromotionMenu();
        }
        else
        {
            MainController.instance.newUserPromotionManager.readyEvent += OnReady;
        }
    }

    /// <summary>
    /// Unsubscribes first so this handler runs once, then checks the claim state again before
    /// showing anything.
    /// </summary>
    void OnReady()
    {
        MainController.instance.newUserPromotionManager.readyEvent -= OnReady;
        if (NewUserPromotionManager.HasClaimed())
        {
            gameObject.SetActive(false);
        }
        else
        {
            ShowNewUserPromotionMenu();
        }
    }

    void ShowNewUserPromotionMenu()
    {
        PromotionDescription promotionDescription = MainController.instance.newUserPromotionManager.GetValidPromotion();
        // A null promotion leaves the menu inactive, and nothing is claimed or saved.
        if (promotionDescription != null)
        {
            newUserPromotionMenu.Activate();
            newUserPromotionMenu.SetPromotionDescription(promotionDescription);
            // A null or empty image URL leaves the logo unchanged.
            if (!string.IsNullOrEmpty(promotionDescription.imageUrl))
            {
                newUserPromotionLogo.SetLogo(promotionDescription.imageUrl);
            }
            // Claiming and saving come after the menu is filled, so a promotion is marked claimed
            // only once it has been shown.
            MainController.instance.newUserPromotionManager.ClaimValidPromotion();
            MainController.instance.SaveGame();
        }
    }

    void OnDestroy()
    {
        // Detaches the handler if the object is destroyed before the manager becomes ready; the
        // null check skips this when no manager exists.
        if (MainController.instance.newUserPromotionManager != null)
        {
            MainController.instance.newUserPromotionManager.readyEvent -= OnReady;
        }
    }
}
