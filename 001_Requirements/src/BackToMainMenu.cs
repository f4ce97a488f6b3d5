/*
 * Steps back one screen on click, or on Escape when the controller is not loading. The active
 * non-default menu has its tween stopped and its scale reset before returning to its previous
 * menu; with no active menu, the main menu scene loads. Escape while popups or the loading UI are
 * showing only clears the popups.
 */
using UnityEngine;

public class BackToMainMenu : MenuElement
{
    public void OnClick()
    {
        var activeMenu = uiController.GetActiveWithoutdefaultMenu();
        if (activeMenu != null)
        {
            iTween.Stop(activeMenu.gameObject);
            activeMenu.transform.localScale = Vector3.one;

            activeMenu.BackToPreviousMenu();
        }
        else
        {
            MainController.instance.SetRootScene("Scenes/MainMenuScene");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !uiController.isLoading)
        {
			if(Global.Inst.PopupMgr.HasPopup() || Global.Inst.LoadingUI.gameObject.active)
			{
                Global.Inst.PopupMgr.DestroyAllPopup();
				return;
			}

            OnClick();
        }
    }
}
