/*
 * Shows the friend invite list and builds its entries a few per frame rather than all at once.
 * After the base class call, LoadPopup reads the friend count, sets the first batch to at most 40
 * friends and sets a fill time of batch size / 100 seconds, capped at 3. LateLoadPopup wires the
 * controls and sets m_DataLoaded. From then on, UpdatePopup calls UpdateLoadingData each frame
 * until the batch is built, then runs the base LateLoadPopup once. SetListCountincreased raises
 * the batch by 40 more friends. The login-count handler added in InitUIControls is removed in
 * DestroyPopup.
 */
using UnityEngine;
using System;

/*
 * 친구초대 페이지 팝업 Class
 */

public class InvitePopup : MovablePopupBase
{
    const string MSG_CONFIRM_RELOAD = "다시 시도 하시겠습니까?";
    const string NOTE_TEXT = "친구를 초대하고 초코 선물을 받으세요.";
    const string CONFIRM_MESSAGE = "{0} 팽에게 카카오톡으로 초대메시지를 보내볼까요?";
    const string REWARD_MESSAGE = "{0} 님에게 초대메시지를 보냈습니다.";
    const string INVITE_MESSAGE = "초대횟수 {0}회";
    const string FRIEND_COUNT = "친구수 {0}명";


    /// <summary>
    /// With these values, a batch of 40 items fills over 0.4 s, and any batch of 300 or more takes
    /// the 3 s cap.
    /// </summary>
    const float LOADING_DURATION_LIMIT = 3.0f;
    const float LOADING_COUNT_PER_SECOND = 100.0f;
    const int MAX_VISIBLE_ITEM_COUNT = 40;

    private GameObject m_InvitePopup;
    private GameObject m_ListItemObj;
    private GameObject m_NoteTextObj;
    private GameObject m_CloseBtnObj;
    private GameObject m_InviteViewBtnObj;
    private GameObject m_InviteCountObj;
    private GameObject m_FriendCountObj;
    
    
    private UILabel m_NoteText;
    private UILabel m_InviteCountText;
    private UILabel m_FriendCountText;

    private InviteListItem m_CurrInviteItem;

    private float m_LoadingDuration;
    private float m_LoadingDeltaTime;

    /// <summary>
    /// m_FriendListCnt is the total number of friends, m_FriendListPartsCnt how many should exist
    /// so far, and m_FriendListIdx how many have been built.
    /// </summary>
    private int m_FriendListCnt;
    private int m_FriendListPartsCnt;
    private int m_FriendListIdx;

    private bool m_DataLoaded = false;
    private bool m_PopupVisible = false;
    private RewardPopup.RewardPopupDelegate m_RewardCallBack;

    private UIGrid EntryGrid;
    private UIDraggablePanel DraggablePanel;
    private UIPanel ClippingPanel;
    private RewardGiftType m_SelectGiftType;
    private GameObject m_EmptyTextObj;

    /// <summary>
    /// isEntry stays true until the first UpdateLoadingData pass, which sets isRefresh so
    /// UpdatePopup calls ResetPosition once after more than 0.01 s; later passes only reposition
    /// the grid.
    /// </summary>
    private float m_RefreshDeltaTime;
    private bool isRefresh = false;
    private bool isEntry = true;
    public override void LoadPopup()
    {
        base.LoadPopup();

        loadingUI.Show(true);

        m_LoadingDeltaTime = 0;
        m_FriendListIdx = 0;

        m_FriendListCnt = DataManager.Inst.PlayerData.FriendList.Count;

        // With no friends, both indicators are hidden and the empty text is shown; the target
        // stays 0, so UpdatePopup goes straight to showing the popup.
        if (m_FriendListCnt == 0)
        {
            loadingUI.Show(false);
            m_FriendListPartsCnt = 0;
            Global.Inst.LoadingUI.Show(false);
            m_EmptyTextObj.SetActive(true);
        }
        else
        {
            // With the field at its default of 0, this is min(count, 40): 25 friends gives 25 and
            // 90 gives 40.
            m_FriendListPartsCnt = Math.Min(m_FriendListCnt, m_FriendListPartsCnt + MAX_VISIBLE_ITEM_COUNT);
        }
        m_LoadingDuration = Mathf.Min(m_FriendListPartsCnt / LOADING_COUNT_PER_SECOND, LOADING_DURATION_LIMIT);

        m_DataLoaded = false;
        m_PopupVisible = false;
        m_SelectGiftType = RewardGiftType.None;
    }

    public override void LateLoadPopup()
    {
        InitUIControls();

        // Until this flag is set, UpdatePopup does nothing past its refresh step.
        m_DataLoaded = true;
        MainController.instance.isOpenInvitePopup = true;
    }

    public override void UpdatePopup()
    {
        //For friend list 
        if (isRefresh)
        {
            m_RefreshDeltaTime += Time.deltaTime;
            if (m_RefreshDeltaTime > 0.01f)
            {
                isRefresh = false;
                m_RefreshDeltaTime = 0.0f;
                ResetPosition();
            }
        }
        
        if (!m_DataLoaded) return;

        // Once the initial batch is built, m_PopupVisible ensures the base LateLoadPopup runs only
        // once, even after later batches.
        if (m_FriendListIdx < m_FriendListPartsCnt)
        {
            UpdateLoadingData();
        }
        else if (!m_PopupVisible)
        {
            m_PopupVisible = true;
            base.LateLoadPopup();
          
        }
    }

    protected override void FindGameObjects()
    {
		base.FindGameObjects();

        m_InvitePopup = Instantiate(Resources.Load("Popup/InvitePopup")) as GameObject;
        // Parented under the base class's m_AnimBtnObj at its local origin.
        m_InvitePopup.transform.parent = m_AnimBtnObj.transform;
        m_InvitePopup.transform.localPosition = Vector3.zero;

        // 닫기 버튼
        m_CloseBtnObj = m_InvitePopup.transform.FindChild("CloseBtn").gameObject;

        //친구 리스트
        DraggablePanel = m_InvitePopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIDraggablePanel>();
        ClippingPanel = m_InvitePopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIPanel>();

        EntryGrid = DraggablePanel.transform.FindChild("Grid").GetComponent<UIGrid>();

        // Loaded but not instantiated; AddListItem clones it for each friend.
        m_ListItemObj = Resources.Load("ListItem/InviteListItem") as GameObject;

        m_InviteViewBtnObj = m_InvitePopup.transform.FindChild("InviteViewBtn/BtnObj").gameObject;
        m_InviteCountObj = m_InvitePopup.transform.FindChild("Title/InviteCount").gameObject;
        m_FriendCountObj = m_InvitePopup.transform.FindChild("FriendCount").gameObject;

        m_EmptyTextObj = m_InvitePopup.transform.FindChild("NotInviteFriendText").gameObject;
    }

    private void InitUIControls()
    {
        m_InviteCountText = m_InviteCountObj.GetComponent<UILabel>();
        m_FriendCountText = m_FriendCountObj.GetComponent<UILabel>();
        m_InviteCountText.text = string.Format(INVITE_MESSAGE, DataManager.Inst.PlayerData.login_data.invitation_count);
        m_FriendCountText.text = string.Format(FRIEND_COUNT, DataManager.Inst.PlayerData.FriendList.Count);
        
        UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
        UIEventListener.Get(m_InviteViewBtnObj).onClick += OnInviteViewBtnClick;

        // Paired with the removal in DestroyPopup.
        DataManager.Inst.PlayerData.login_data.login_countUpdated += OnLoginCountUpdated;

        // The invite event button's parent is shown only when invitation_event_rev is 1.
        if (DataManager.Inst.PlayerData.setup_data.invitation_event_rev == 1)
        {
            m_InviteViewBtnObj.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_InviteViewBtnObj.transform.parent.gameObject.SetActive(false);
        }
    }

    public override void DestroyPopup()
    {
        MainController.instance.isOpenInvitePopup = false;
        DataManager.Inst.PlayerData.login_data.login_countUpdated -= OnLoginCountUpdated;
        base.DestroyPopup();
    }

    void OnLoginCountUpdated()
    {
        Debug.Log("OnLoginCountUpdated!");
        m_InviteCountText.text = string.Format(INVITE_MESSAGE, DataManager.Inst.PlayerData.login_data.invitation_count);
    }

    public void RewardCallBack()
    {

    }

    public void EventRewardCallBack()
    {
        if(m_RewardCallBack !=null )
        {
            m_RewardCallBack();
        }
    }

    /// <summary>
    /// Raises the target by 40, capped at the friend count, and builds at once; UpdatePopup keeps
    /// calling UpdateLoadingData until the index reaches the new target.
    /// </summary>
    public void SetListCountincreased()
    {
        

        //해당 창 스크롤 하여 거의 끝에 도달하면 추가 읽기 
		if( m_FriendListPartsCnt <= m_FriendListCnt )
        {
            loadingUI.Show(true);
            m_FriendListPartsCnt = Math.Min( m_FriendListCnt, m_FriendListPartsCnt + MAX_VISIBLE_ITEM_COUNT);

                    
             UpdateLoadingData();
        }
    }
    

    /// <summary>
    /// The entry is named after the current index before the caller increments it; the last entry
    /// of the current target gets isBound set on its collider clipper.
    /// </summary>
    public void AddListItem(FriendData data)
    {
        GameObject newEntryObj = NGUITools.AddChild(EntryGrid.gameObject, m_ListItemObj);
        newEntryObj.transform.localScale = Vector3.one;
        newEntryObj.name = m_FriendListIdx.ToString();

        InviteListItem newEntry = newEntryObj.AddComponent<InviteListItem>();

        newEntry.m_InvitePopup = this;
        newEntry.m_FriendData = data;
        newEntry.Init();

        if (m_FriendListIdx == m_FriendListPartsCnt - 1)
        {
            newEntry.m_ColliderClipper.isBound = true;
        }
    }

    public void ResetPosition()
    {
        EntryGrid.Reposition();
        DraggablePanel.ResetPosition();
        DraggablePanel.SetDragAmount(0, 0, false);
    }

    private void OnInviteViewBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.ShowPopup(PopupType.InviteReward);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    /// <summary>
    /// Items due = (int)(elapsed / duration × target) − built. With target 40, duration 0.4 s and
    /// 0.1 s elapsed, 10 items are added; the loop bound keeps the count from exceeding the target
    /// once the ratio passes 1.
    /// </summary>
    void UpdateLoadingData()
    {
        m_LoadingDeltaTime += Time.deltaTime;
        float loadingRatio = m_LoadingDeltaTime / m_LoadingDuration;
        int localListUpdateNum = (int)(loadingRatio * m_FriendListPartsCnt) - m_FriendListIdx;

        while (localListUpdateNum > 0 && m_FriendListIdx < m_FriendListPartsCnt)
        {
            AddListItem(DataManager.Inst.PlayerData.FriendList[m_FriendListIdx]);

            localListUpdateNum--;
            m_FriendListIdx++;
        }

        // Elapsed time is reset so the next batch's ratio starts from zero, and both loading
        // indicators are hidden.
        if (m_FriendListIdx >= m_FriendListPartsCnt)
        {
            m_LoadingDeltaTime = 0;
            loadingUI.Show(false);
            Global.Inst.LoadingUI.Show(false);
        }

        if (isEntry)
        {
            isRefresh = true;
            isEntry = false;
        }
        else
        {
            EntryGrid.Reposition();
        }
    }
}
