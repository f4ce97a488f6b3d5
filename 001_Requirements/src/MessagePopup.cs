/*
 * Shows the player's gift messages as a scrolling list and lets the player accept one or all of
 * them. LoadPopup snapshots the message keys and sets the first batch end of at most 40 items.
 * After LateLoadPopup wires the buttons, UpdatePopup builds items spread over frames through
 * UpdateLoadingData, then calls the base LateLoadPopup once the batch is done. Accepting goes
 * through the network manager; on success ProcessRecvMessageData removes the message from player
 * data and fires the receive callbacks, and the list item is destroyed. m_CurrMessageData is the
 * shared slot that carries the message being processed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MessagePopup : MovablePopupBase
{
    public delegate void MessageReceiveDelegate();

    const string CONFIRM_MESSAGE_ALL = "선물을 모두 받으시겠어요?";
    const string ALERT_MESSAGE_ALL = "선물을 모두 받았습니다!";
    const string ALERT_MESSAGE = "선물을 받았습니다.";
    /// <summary>
    /// Loading time is the batch size divided by 100 per second, capped at 3 seconds: a 40-item
    /// batch loads over 0.4 s, and 500 items would take 3 s.
    /// </summary>
    const float LOADING_DURATION_LIMIT = 3.0f;
    const float LOADING_COUNT_PER_SECOND = 100.0f;
    const int MAX_VISIBLE_ITEM_COUNT = 40;
    public string[] gmIds = new string[] {"2005", "2002", "2003", "2004", "2009"};
    /// <summary>
    /// True until the first UpdateLoadingData call, which then asks UpdatePopup for a delayed
    /// ResetPosition instead of a plain grid reposition.
    /// </summary>
    private bool isEntry = true;

    private GameObject m_MessagePopup;
    private GameObject m_ListCtrlObj;
    private GameObject m_ListItemObj;
    private GameObject m_ListScrollObj;
    private GameObject m_RecvAllBtnObj;
    private GameObject m_CloseBtnObj;
    private UIButton m_PopupParentBtn;
    private UISlider m_Slider;

    private float m_LoadingDuration;
    private float m_LoadingDeltaTime;

    /// <summary>
    /// The keys are copied once in LoadPopup. m_MessageListIdx indexes this array and counts items
    /// built so far, m_MessageListPartsCnt is the end of the current batch, and m_MessageListCnt is
    /// the total.
    /// </summary>
    private string[] m_MessageKeys;
    private int m_MessageListCnt;
    private int m_MessageListPartsCnt;
    private int m_MessageListIdx;

    private bool m_DataLoaded;
    private bool m_PopupVisible;

    private GiftMessageData m_CurrMessageData;
    private GameObject m_CurrMessageListItem;

    private MessageReceiveDelegate m_MsgRecvCallBack;
    
    private UIGrid EntryGrid; 
    private UIDraggablePanel DraggablePanel;
    private UIPanel ClippingPanel;
    private GameObject m_EmptyTextObj;
    private float m_RefreshDeltaTime;
    private bool isRefresh;
    
    public override void LoadPopup()
    {
        base.LoadPopup();

        loadingUI.Show(true);
        m_LoadingDeltaTime = 0.0f;
        m_LoadingDuration = 0.0f;
        m_MessageListCnt = DataManager.Inst.PlayerData.GiftMessageDict.Count;
        if (m_MessageListCnt == 0)
        {
            loadingUI.Show(false);
            Global.Inst.LoadingUI.Show(false);
            // With no messages the loading indicators are hidden at once and the empty text is
            // shown. A batch end of 0 makes UpdatePopup skip loading, so the zero loading duration
            // is never divided by.
            m_EmptyTextObj.SetActive(true);
            m_MessageListPartsCnt = 0;
        }
        else
        {
            // On a first load m_MessageListPartsCnt is still 0, so the batch end is min(count,
            // 40): 55 messages give 40.
            m_MessageListPartsCnt = Math.Min(m_MessageListCnt, (m_MessageListPartsCnt + MAX_VISIBLE_ITEM_COUNT));
        }
        m_MessageKeys = new string[m_MessageListCnt];
        DataManager.Inst.PlayerData.GiftMessageDict.Keys.CopyTo(m_MessageKeys, 0);

        m_LoadingDuration = Mathf.Min((m_MessageListPartsCnt / LOADING_COUNT_PER_SECOND), LOADING_DURATION_LIMIT);
        m_DataLoaded = false;
        m_PopupVisible = false;
    }

    public void SetListCountincreased()
    {   
        // Moves the batch end forward by another 40, capped at the total (40 becomes 80 of 100),
        // and building resumes from m_MessageListIdx.
        if(m_MessageListPartsCnt <= m_MessageListCnt)
        {
            loadingUI.Show(true);
            m_MessageListPartsCnt = Math.Min(m_MessageListCnt, (m_MessageListPartsCnt + MAX_VISIBLE_ITEM_COUNT));

            UpdateLoadingData();
        }
    }

    public override void LateLoadPopup()
    {
        InitUIControls();
        m_DataLoaded = true;
    }

    public override void UpdatePopup()
    {
        if(isRefresh)
        {
            // Waits for more than 0.01 s of frame time after the first batch starts before
            // resetting the grid and scroll position.
            m_RefreshDeltaTime += Time.deltaTime;
            if (m_RefreshDeltaTime > 0.01f)
            {
                isRefresh = false;
                m_RefreshDeltaTime = 0.0f;
                ResetPosition();
            }
        }
        
        // Nothing is built until LateLoadPopup has wired the buttons and set m_DataLoaded.
        if (!m_DataLoaded)
        {
            return;
        }

        if (m_MessageListIdx < m_MessageListPartsCnt)
        {
            UpdateLoadingData();
        }
        else if (!m_PopupVisible)
        {
            // m_PopupVisible makes the base LateLoadPopup run only once, after the current batch
            // is fully built.
            m_PopupVisible = true;
            base.LateLoadPopup();
        }
    }

    public override void DestroyPopup()
    {
        base.DestroyPopup();
    }

    public void SetMsgRecvDelegate(MessageReceiveDelegate dele)
    {
        m_MsgRecvCallBack = dele;
    }

    public void AddMsgRecvDelegate(MessageReceiveDelegate dele)
    {
        m_MsgRecvCallBack += dele;
    }

    public void ConfirmPopupDeleRecvAll(bool isYes)
    {
        if (isYes)
        {
            // The IDs come from the items currently in the grid, so only messages already built
            // into the list are accepted.
            MessageListItem[] entryList = EntryGrid.transform.GetComponentsInChildren<MessageListItem>();
            int cnt = entryList.Length;
            string[] strArr = new string[cnt];

            GiftMessageData data = null;

            for (int i = 0; i < cnt; i++)
            {
                data = entryList[i].m_MessageData;
                strArr[i] = data.MessageID.ToString();
            }

            if (cnt > 0)
            {
                Global.Inst.LoadingUI.Show(true);
                // Requests start at index 0; nothing is sent when the grid is empty.
                ReceiveGiftFrom(strArr, 0);
            }
        }
    }

    // 목록의 쪽지를 하나씩 받고, 마지막 답(또는 실패한 답)으로 ReceiveGiftAllCallBack 을 부른다
    private void ReceiveGiftFrom(string[] messageIds, int index)
    {
        // Each request is sent only from the previous one's callback, so requests never overlap.
        // With three IDs and a failure on the second, the third is never sent.
        Global.Inst.NetworkMgr.ReceiveGiftMessage(DataManager.Inst.PlayerData.ID, int.Parse(messageIds[index]), cbData =>
        {
            if (cbData.Result.Code != 0 || index + 1 >= messageIds.Length)
            {
                ReceiveGiftAllCallBack(cbData);
            }
            else
            {
                ReceiveGiftFrom(messageIds, index + 1);
            }
        });
    }

    public void ReceiveGiftAllCallBack(MessageAcceptCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            MessageListItem[] entryList = EntryGrid.transform.GetComponentsInChildren<MessageListItem>();
            int cnt = entryList.Length;

            for (int i = 0; i < cnt; i++)
            {
                // Every grid item is removed from player data through the shared m_CurrMessageData
                // slot before any item is destroyed.
                m_CurrMessageData = entryList[i].m_MessageData;
                ProcessRecvMessageData();
            }

            for (int i = 0; i < cnt; i++)
            {
                entryList[i].transform.parent = null;
                NGUITools.DestroyImmediate(entryList[i].gameObject);
            }
            Global.Inst.LoadingUI.Show(false);
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(ALERT_MESSAGE_ALL);
            // The delegate handed to the alert is AlertPopupDeleRecvAll, which destroys this
            // popup.
            popup.SetDelegate(AlertPopupDeleRecvAll);
        }
        else
        {
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(cbData.Result.Message);
            Global.Inst.LoadingUI.Show(false);
        }
    }

    public void AlertPopupDeleRecvAll()
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    public void ReceiveMessage(GiftMessageData messageData, GameObject listItem)
    {
        // Stored so ReceiveGiftCallBack knows which message to remove and which item to destroy;
        // both are cleared when it finishes.
        m_CurrMessageData = messageData;
        m_CurrMessageListItem = listItem;

        Global.Inst.LoadingUI.Show(true);
        Global.Inst.NetworkMgr.ReceiveGiftMessage(DataManager.Inst.PlayerData.ID, messageData.MessageID, ReceiveGiftCallBack);
    }

    public void ReceiveGiftCallBack(MessageAcceptCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            ProcessRecvMessageData();
            // Detached before DestroyImmediate so the grid no longer holds it when ResetPosition
            // repositions the rest.
            m_CurrMessageListItem.transform.parent = null;
            NGUITools.DestroyImmediate(m_CurrMessageListItem);

            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(ALERT_MESSAGE);
            ResetPosition();
        }
        else
        {
            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
            popup.SetMessageText(cbData.Result.Message);
        }

        m_CurrMessageData = null;
        m_CurrMessageListItem = null;

        Global.Inst.LoadingUI.Show(false);
    }
    
    public void ClearListItem()
    {
        MessageListItem[] entryList = EntryGrid.transform.GetComponentsInChildren<MessageListItem>();
        int cnt = entryList.Length;
        for (int i = 0; i < cnt; i++)
        {
            entryList[i].transform.parent = null;
            NGUITools.DestroyImmediate(entryList[i].gameObject);
        }
    }

    public void AddListItem(GiftMessageData msgData, FriendData fData)
    {
        GameObject go = NGUITools.AddChild(EntryGrid.gameObject, m_ListItemObj);
        go.transform.localScale = UnityEngine.Vector3.one;
        go.name = m_MessageListIdx.ToString();
        MessageListItem listItem = go.AddComponent<MessageListItem>();
        listItem.m_MessagePopup = this;
        listItem.m_MessageData = msgData;
        listItem.m_FriendData = fData;

        listItem.Init();

        // Only the last item of the current batch gets isBound set on its collider clipper.
        if (m_MessageListIdx == m_MessageListPartsCnt - 1)
        {
            listItem.m_ColliderClipper.isBound = true;
        }
    }

    // UI INIT
    protected override void FindGameObjects()
    {
        base.FindGameObjects();

        m_MessagePopup = (GameObject)GameObject.Instantiate(Resources.Load("Popup/MessagePopup"));
        m_MessagePopup.transform.parent = m_AnimBtnObj.transform;
        m_MessagePopup.transform.localPosition = Vector3.zero;
        DraggablePanel = m_MessagePopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIDraggablePanel>();
        ClippingPanel = m_MessagePopup.transform.FindChild("ListEntry/ListPanel").GetComponent<UIPanel>();
        EntryGrid = DraggablePanel.transform.FindChild("Grid").GetComponent<UIGrid>();
        m_CloseBtnObj = m_MessagePopup.transform.FindChild("CloseBtn").gameObject;
        m_RecvAllBtnObj = m_MessagePopup.transform.FindChild("RecvAllBtn").gameObject;
        m_ListItemObj = Resources.Load("ListItem/MessageListItem") as GameObject;
        m_EmptyTextObj = m_MessagePopup.transform.FindChild("MessageEmptyText").gameObject;
    }

    // UI EVENT LINKS
    private void InitUIControls()
    {
        UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
        UIEventListener.Get(m_RecvAllBtnObj).onClick += OnRecvAllBtnClick;
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    private void OnRecvAllBtnClick(GameObject go)
    {
        ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
        popup.SetDelegate(ConfirmPopupDeleRecvAll);
        popup.SetMessageText(CONFIRM_MESSAGE_ALL);
    }

    private void UpdateLoadingData()
    {
        m_LoadingDeltaTime += Time.deltaTime;
        // Items due are scaled by the total count, not the batch. With 100 messages, a 40-item
        // batch and a 0.4 s duration, 0.1 s gives ratio 0.25, so 25 are due and 25 are built; by
        // 0.16 s the batch of 40 is complete. The while loop stops at the batch end either way.
        float ratio = m_LoadingDeltaTime/m_LoadingDuration;
        int requiredIdx = (int)(ratio*m_MessageListCnt) - m_MessageListIdx;
        while (requiredIdx > 0 && m_MessageListIdx < m_MessageListPartsCnt)
        {
            SetUIData(DataManager.Inst.PlayerData.GiftMessageDict[m_MessageKeys[m_MessageListIdx]]);
            requiredIdx--;
            m_MessageListIdx++;
        }
        if (m_MessageListIdx >= m_MessageListPartsCnt)
        {
            // After this reset, a later batch starts building only once ratio times the total
            // passes the count of items already built.
            m_LoadingDeltaTime = 0.0f;
            loadingUI.Show(false);
            Global.Inst.LoadingUI.Show(false);
        }
       if(isEntry)
       {
            isRefresh = true;
            isEntry = false;
       }
       else
       {
            EntryGrid.Reposition();
       }
    }

    public void ResetPosition()
    {
        EntryGrid.Reposition();
        // Repositions first, then returns the scroll view to a drag amount of zero so the list
        // shows from its start after items change.
        DraggablePanel.ResetPosition();
        DraggablePanel.SetDragAmount(0, 0, false);
    }

    private void SetUIData(GiftMessageData msgData)
    {   
        bool isExist = false;

        PlayerData pData = DataManager.Inst.PlayerData;
        // Linear search over the app friends for the sender. A sender who is not a friend still
        // gets an item, with null friend data.
        foreach(FriendData fData in pData.AppFriendDict.Values)
        {
            if(fData.ID == msgData.SenderID)
            {
                isExist = true;
                AddListItem(msgData, fData);
                break;
            }
        }

        if (!isExist)
        {
            AddListItem(msgData, null);
        }
    }

    private void SetRecvAllBtnState()
    {
        MessageListItem[] entryList = EntryGrid.transform.GetComponentsInChildren<MessageListItem>();
        m_RecvAllBtnObj.SetActive((entryList.Length > 0) ? true : false);
    }

    private void ProcessRecvMessageData()
    {
        // Needs m_CurrMessageData to be set. The dictionary is keyed by the message ID as a
        // string, matching the keys copied in LoadPopup.
        DataManager.Inst.PlayerData.GiftMessageCount--;
        DataManager.Inst.PlayerData.GiftMessageDict.Remove(m_CurrMessageData.MessageID.ToString());

        if (m_MsgRecvCallBack != null)
        {
            m_MsgRecvCallBack();
        }


    }
}
