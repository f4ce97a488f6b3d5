/*
 * Play button of the penguin selection screen. SetTrial and SetNormal, called from
 * PenguinSelectionMenu.RefreshBuyButton, pick the penguin to start and its label art. OnClick
 * checks hearts and sends the preselected powerup ids and the trial flag through BeginPlaying.
 * BeginplayingCallBack then either loads the game scene or shows the server error. Errors also
 * refresh the powerup buttons, which rebuilds MainGame.preselectedPowerups.
 */
using UnityEngine;
using System.Collections;

public class StartButton : MenuElement {
    private const string CONFIRM_BUY_HEART = "게임 플레이를 위한 하트가 부족합니다.\n하트를 구매하시겠어요?";
    private const string CONFIRM_BUY_FISH = "아이템 구매를 위한 물고기가 부족합니다.\n물고기를 구매하시겠어요?";
    private const string MSG_CONFIRM_RELOAD = "다시 시도 하시겠습니까?";

    private FishShopPopup.FishShopDelegate m_FishBuyCallBack;

    public PlayerSelectionScene playerSelectionScene;


    public GameObject m_TrialObj;
    public UILabel m_TrialText;
    public UISprite m_imgText;
    /// <summary>
    /// Penguin sent to the server on click; it is set by SetTrial or SetNormal, so one of them must
    /// run before OnClick.
    /// </summary>
    private PenguinDescription targetpenguin;




    void OnEnable()
    {
    }

    public void SetTrial(PenguinDescription targetpeng = null)
    {
        // When called with no argument, as after error 218, the previous target is kept and only
        // the label art is updated.
        if(targetpeng != null)
            targetpenguin = targetpeng;

        // With trial uses left, the label switches to the trial art and shows the remaining count;
        // otherwise it falls back to the normal start art.
        if(DataManager.Inst.PlayerData.login_data.m_trialCharacters.count > 0)
        {
            m_imgText.spriteName = "Shop_img_text_experience";

            m_imgText.MakePixelPerfect();

            m_TrialObj.SetActive(true);			
            m_TrialText.text = DataManager.Inst.PlayerData.login_data.m_trialCharacters.count.ToString();
        }
        else
        {
            m_imgText.spriteName = "Shop_img_text_start";
            m_imgText.MakePixelPerfect();

            m_TrialObj.SetActive(false);
            m_TrialText.text = "0";
        }
    }

    public void SetNormal(PenguinDescription tpeng)
    {
        targetpenguin = tpeng;
        m_imgText.spriteName = "Shop_img_text_start";
        m_imgText.MakePixelPerfect();

        m_TrialObj.SetActive(false);
        m_TrialText.text = "0";
    }


    public void OnClick()
    {
        // With no hearts left, a confirm popup offers the heart shop instead of starting.
        if(DataManager.Inst.PlayerData.user_data.heart > 0)
        {
            // Builds the id array sent to the server; a repeated id triggers AssertFail and its
            // slot stays 0. Example: preselected ids 3 and 8 give the array [3, 8].
            int[] itemArr = new int[MainGame.preselectedPowerups.Count];

            for (int i=0; i<MainGame.preselectedPowerups.Count; i++)
            {
                bool isFind = false;
                for (int f = 0; f < itemArr.Length; f++)
                {
                    if (itemArr[f] == MainGame.preselectedPowerups[i].id)
                    {
                        isFind = true;
                        break;
                    }
                }

                if (!isFind)
                {
                    itemArr[i] = MainGame.preselectedPowerups[i].id;
                }
                else
                {
                    DebugUtils.AssertFail("duplicated item  check your  preselectedPowerups ");
                }
            }

            string useItemIDs = JsonUtil.JsonSerialize(itemArr);
            DebugUtils.Log("!@@@@@@@@@@@@@@@@@@@@@ useitems : " + useItemIDs);
            Global.Inst.LoadingUI.Show(true);

            PenguinDescription nomalPeng = MainController.instance.localPlayer.lastSelectedPenguin;
            // isTrial is 1 only when the target is the trial character and the last selected
            // penguin needs unlocking and is not owned; every other case sends 0.
            if(targetpenguin.id == DataManager.Inst.PlayerData.login_data.m_trialCharacters.character_id)
            {
                if(nomalPeng.RequiresUnlock() == true && MainController.instance.localPlayer.OwnsItem(nomalPeng) == false)
                {
                    MainController.instance.localPlayer.isTrial = 1;
                    Global.Inst.NetworkMgr.BeginPlaying(DataManager.Inst.PlayerData.ID, useItemIDs, targetpenguin.id, MainController.instance.localPlayer.isTrial, BeginplayingCallBack);
                }
                else
                {
                    MainController.instance.localPlayer.isTrial = 0;
                    Global.Inst.NetworkMgr.BeginPlaying(DataManager.Inst.PlayerData.ID, useItemIDs, targetpenguin.id, MainController.instance.localPlayer.isTrial, BeginplayingCallBack);
                }
            }
            else
            {
                MainController.instance.localPlayer.isTrial = 0;
                Global.Inst.NetworkMgr.BeginPlaying(DataManager.Inst.PlayerData.ID, useItemIDs, targetpenguin.id, MainController.instance.localPlayer.isTrial, BeginplayingCallBack);
            }
        }
        else
        {
            ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
            popup.SetMessageText(CONFIRM_BUY_HEART);
            popup.SetDelegate(ConfirmBuyHeartDele);
        }
    }

    public void BeginplayingCallBack(BeginPlayingCBData cbData)
    {
        DebugUtils.Log("cbData.Result.Code :" + cbData.Result.Code);
        // Code 0 stops the background music in parent objects and switches to the game scene; the
        // loading screen is hidden in both outcomes.
        if (cbData.Result.Code == 0)
        {
            SendMessageUpwards("StopBgMusic");

            StartCoroutine(LoadScene());
        }
        else
        {
            // On code 218 the local trial count is zeroed, and both this button and the play menu
            // are refreshed before the error is shown.
            if (cbData.Result.Code == 218)
            {
                DataManager.Inst.PlayerData.login_data.m_trialCharacters.count = 0;
                SetTrial();
                this.playerSelectionScene.playMenu.RefreshBuyButton();
            }

            ProcessServerError(cbData.Result.Message);
        }

        Global.Inst.LoadingUI.Show(false);

    }

    private void ProcessServerError(string errorMsg)
    {
        Global.Inst.LoadingUI.Show(false);
        AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        popup.SetMessageText(errorMsg);

        // Rebuilds the powerup selection so it matches owned items after the failed start.
        this.playerSelectionScene.powerupShopPanel.RefreshPowerupButton();
    }
    private void ProcessServerErrorDele()
    {
        ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
        popup.SetMessageText(MSG_CONFIRM_RELOAD);
        popup.SetDelegate(ReloadConfirmDele);
    }
    /// <summary>
    /// Yes reloads from the login scene; no hides the loading screen and fades the camera out to
    /// quit.
    /// </summary>
    private void ReloadConfirmDele(bool reload)
    {
        if (reload)
        {
            //재시작
            Global.Inst.LoadingUI.Show(true);
            MainController.instance.SetRootScene("Scenes/LoginScene");
        }
        else
        {
            Global.Inst.LoadingUI.Show(false);
            Utils.CameraUtils.FadeCameraQuit(0.1f);
        }
    }

    public void ConfirmBuyFishDele(bool isYes)
    {

        if (isYes)
        {
            FishShopPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop) as FishShopPopup;
            if (m_FishBuyCallBack != null)
            {
                popup.SetDelegate(m_FishBuyCallBack);
            }
        }

    }

    /// <summary>
    /// Only a yes answer opens the heart shop.
    /// </summary>
    public void ConfirmBuyHeartDele(bool isYes)
    {

        if (isYes)
        {
            OpenBuyHeartMenu();
        }
    }

    private void OpenBuyHeartMenu()
    {
        Global.Inst.PopupMgr.ShowPopup(PopupType.HeartShop);
    }


    /// <summary>
    /// Sets the root scene before its single yield.
    /// </summary>
    IEnumerator LoadScene()
    {
        MainController.instance.SetRootScene("Scenes/MainGame");
        yield return 0;

    }


}
