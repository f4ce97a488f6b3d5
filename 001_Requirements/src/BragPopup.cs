/*
 * Shows the invite list of app friends, building rows in batches of up to 40 across several frames
 * while a loading indicator is shown. LoadPopup counts the friends and sets the batch size and the
 * time to spread it over. LateLoadPopup wires up controls and sets m_DataLoaded. UpdatePopup then
 * calls UpdateLoadingData each frame until the batch is built, after which it runs the base
 * LateLoadPopup once to show the popup. SetListCountincreased extends the batch, and a failed
 * invite-list callback leads through an alert to a retry prompt.
 */
using System;
using UnityEngine;


public class BragPopup : MovablePopupBase
{
    private GameObject m_BragPopup;
    public GameObject BragPopupBase
    {
        get { return m_BragPopup; }
    }

    private GameObject m_ListItemObj;

    private GameObject m_CloseBtnObj;

    private UILabel m_FriendCountText;

    /// <summary>
    /// The time a batch is spread over; m_LoadingDeltaTime is the time elapsed in the current
    /// batch.
    /// </summary>
    private float m_LoadingDuration;
    private float m_LoadingDeltaTime;
    /// <summary>
    /// m_FriendListCnt is the total friend count, m_FriendListPartsCnt the index up to which rows
    /// should exist, and m_FriendListIdx the next list index to build.
    /// </summary>
    private int m_FriendListCnt;
    private int m_FriendListPartsCnt;
    private int m_FriendListIdx;

    private bool m_DataLoaded;
    private bool m_PopupVisible;

    private RewardPopup.RewardPopupDelegate m_RewardCallBack;

    private UIGrid EntryGrid;
    private UIDraggablePanel DraggablePanel;
    private UIPanel ClippingPanel;
    private RewardGiftType m_SelectGiftType;

    private const string MSG_CONFIRM_RELOAD = "다시 시도 하시겠습니까?";
    private const string NOTE_TEXT = "친구를 초대하고 초코 선물을 받으세요.";
    private const string CONFIRM_MESSAGE = "{0} 팽에게 카카오톡으로 초대메시지를 보내볼까요?";
    private const string REWARD_MESSAGE = "{0} 님에게 초대메시지를 보냈습니다.";
    private const string INVITE_MESSAGE = "초대횟수 {0}회";

    private const string FRIEND_COUNT = "친구수 {0}명";

    private const float LOADING_DURATION_LIMIT = 3f;
    private const float LOADING_COUNT_PER_SECOND = 100f;
    private const int MAX_VISIBLE_ITEM_COUNT = 40;

    public BragPopup()
    {
    }

    public override void LoadPopup()
    {
        base.LoadPopup();

        loadingUI.Show(true);

        m_LoadingDeltaTime = 0;

        m_FriendListIdx = 0;
        m_FriendListCnt = DataManager.Inst.PlayerData.AppFriendScoreList.Count;

        if (m_FriendListCnt == 0)
        {
            loadingUI.Show(false);

            m_FriendListPartsCnt = 0;
        }
        else
            m_FriendListPartsCnt = Math.Min(m_FriendListCnt, m_FriendListPartsCnt + MAX_VISIBLE_ITEM_COUNT);
        // Example: 95 friends on a fresh popup give a batch of min(95, 0 + 40) = 40 and a duration
        // of min(40 / 100, 3) = 0.4 seconds. With no friends, both stay 0.
        m_LoadingDuration = Mathf.Min(m_FriendListPartsCnt / LOADING_COUNT_PER_SECOND, LOADING_DURATION_LIMIT);

        m_DataLoaded = false;
        m_PopupVisible = false;

        m_SelectGiftType = RewardGiftType.None;
    }

    public override void LateLoadPopup()
    {
        InitUIControls();

        m_DataLoaded = true;

        MainController.instance.isOpenInvitePopup = true;
    }

    public override void UpdatePopup()
    {
        if (m_DataLoaded == false)
            return;

        // Rows are built while the batch is unfinished; the base LateLoadPopup runs only once,
        // after the first batch completes.
        if (m_FriendListIdx < m_FriendListPartsCnt)
            UpdateLoadingData();
        else if (m_PopupVisible == false)
        {
            m_PopupVisible = true;

            base.LateLoadPopup();
        }
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_BragPopup = Instantiate(Resources.Load("Popup/BragPopup")) as GameObject;
        m_BragPopup.transform.parent = m_AnimBtnObj.transform;
        m_BragPopup.transform.localPosition = Vector3.zero;
        m_BragPopup.transform.localScale = Vector3.one;

        m_CloseBtnObj = m_BragPopup.transform.FindChild("CloseBtn").gameObject;

        DraggablePanel = m_BragPopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIDraggablePanel>();
        ClippingPanel = m_BragPopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIPanel>();
        EntryGrid = DraggablePanel.transform.FindChild("Grid").GetComponent<UIGrid>();
        m_ListItemObj = Resources.Load("ListItem/BragListItem") as GameObject;
    }

    private void InitUIControls()
    {
        UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;

        PopupBG.SetActive(false);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        // Closing only deactivates the popup's root object; it does not go through the popup
        // manager.
        m_BragPopup.SetActive(false);
    }

    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    void ProcessErrorMessage(string errorMsg)
    {
        Global.Inst.LoadingUI.Show(false);

        AlertPopup ap = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
        ap.SetMessageText(errorMsg);
        ap.SetDelegate(ProcessErrorMessageDele);
    }

    /// <summary>
    /// Runs when the error alert is dismissed and asks whether to retry. Yes returns to the login
    /// scene; no calls FadeCameraQuit with 0.1.
    /// </summary>
    void ProcessErrorMessageDele()
    {
        ConfirmPopup cp = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
        cp.SetMessageText(MSG_CONFIRM_RELOAD);
        cp.SetDelegate(ReloadConfirmDele);
    }

    void ReloadConfirmDele(bool reload)
    {
        if (reload)
        {
            Global.Inst.LoadingUI.Show(true);

            MainController.instance.SetRootScene("Scenes/LoginScene");
        }
        else
        {
            Global.Inst.LoadingUI.Show(false);

            Utils.CameraUtils.FadeCameraQuit(0.1f);
        }
    }

    public void InviteListCallBack(InviteListCBData cbData)
    {
        if (cbData.Result.Code == CommonCBData.FAIL)
        {
            ProcessErrorMessage(cbData.Result.Message);
        }
        else
        {
            m_DataLoaded = true;
        }
    }

    public void AddListItem(FriendData data)
    {
        // The player's own entry is skipped, but the caller still advances m_FriendListIdx, so row
        // names follow list indexes rather than row counts.
        if (data.ID == DataManager.Inst.PlayerData.ID)
            return;

        GameObject item = Utils.GameObjectUtils.InstantiateGameObject(m_ListItemObj, EntryGrid.transform);
        item.transform.localScale = Vector3.one;

        BragListItem itemSript = item.AddComponent<BragListItem>();
        itemSript.m_BragPopup = this;
        itemSript.m_FriendData = data;
        itemSript.name = m_FriendListIdx.ToString();
        itemSript.Init();

        // Only the row at the last index of the current batch gets its collider clipper's isBound
        // set.
        if (m_FriendListIdx == m_FriendListPartsCnt - 1)
            itemSript.m_ColliderClipper.isBound = true;
    }
    
    public void ResetPosition()
    {   
        EntryGrid.Reposition();
        DraggablePanel.ResetPosition();
    }

    #region Private Function

    private void UpdateLoadingData()
    {
        m_LoadingDeltaTime += Time.deltaTime;
        float per = m_LoadingDeltaTime / m_LoadingDuration;
        // Rows due so far minus rows already built. Example: with a 0.4 s duration and a batch of
        // 40, after 0.1 s per is 0.25, so 10 - m_FriendListIdx rows are added. The loop also stops
        // at the batch end.
        int cnt = (int)(per * m_FriendListPartsCnt) - m_FriendListIdx;
        while (cnt > 0 && m_FriendListIdx < m_FriendListPartsCnt)
        {
            AddListItem(DataManager.Inst.PlayerData.AppFriendScoreList[m_FriendListIdx]);
            --cnt;
            ++m_FriendListIdx;
        }

        if (m_FriendListIdx >= m_FriendListPartsCnt)
        {
            // Elapsed time restarts at zero so the next batch's timing begins fresh.
            m_LoadingDeltaTime = 0.0f;

            loadingUI.Show(false);
        }

        ResetPosition();    
    }

    #endregion

    public void SetListCountincreased()
    {
        // This still holds once every friend is built, because parts then equals count, so the
        // call just shows and then hides the loading indicator.
        if (m_FriendListPartsCnt <= m_FriendListCnt)
        {
            loadingUI.Show(true);

            // The duration from LoadPopup is not recomputed. With 0.4 s and the batch raised from
            // 40 to 80, per * 80 only passes 40 after 0.2 s, so the new rows appear between 0.2
            // and 0.4 s of elapsed time.
            m_FriendListPartsCnt = Math.Min(m_FriendListCnt, m_FriendListPartsCnt + MAX_VISIBLE_ITEM_COUNT);
            UpdateLoadingData();
        }
    }
}
