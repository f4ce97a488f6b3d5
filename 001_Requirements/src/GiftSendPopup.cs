/*
 * Drives a popup that sends a gift, brag or invite message to one friend. The caller sets
 * m_MessageType, m_RewardGiftType, m_FriendData and the matching list item before loading.
 * LoadPopup shows the loading indicator and instantiates the prefab, and LateLoadPopup wires the
 * buttons, fills the labels and hides the indicator. The send button posts a request to the
 * network manager. Its callback updates the friend's cooldown data and list item, then on phones
 * hands off to a Kakao message whose callback shows the result, logs it by the configured level
 * and destroys the popup. Every other outcome is finished by the server callback itself, with an
 * alert and destruction of the popup.
 */
using UnityEngine;
using System;

/*
 * 친구에게 메시지 보내기 창 팝업 Class
 */
public class GiftSendPopup : PopupBase
{
    const string CHOCOICON_RES_PATH = "Textures/Popup/GiftSend/";
    /// <summary>
    /// Each of these three format strings takes the friend's nickname as {0}; SetUIData picks among
    /// them by reward type and then by message type.
    /// </summary>
    private const string KAKAO_SEND_RANK_MESSAGE = "{0} 팽에게 카카오톡으로 메시지와 하트선물을 보내볼까요?";
    private const string KAKAO_HEART_MESSAGE = "하트 선물받고\n {0} 팽에게 카카오톡으로 메시지를 보내볼까요?";
    private const string KAKAO_FISH_MESSAGE = "물고기 200마리 선물받고\n {0} 팽에게 카카오톡으로 메시지를 보내볼까요?";
    private const string SEND_MESSAGE_SUCCESS = "메시지가 전송되었어요.";

    /// <summary>
    /// Selects the request in OnGiftBtnClick and the letter template in SetUIData; set back to NONE
    /// together with m_FriendData when a non-invite send completes.
    /// </summary>
    public messageType m_MessageType = messageType.NONE;
    public RewardGiftType m_RewardGiftType;
    /// <summary>
    /// SetUIData reads the nickname from this for every message type, so it must be set even for
    /// invites, whose request takes the friend from m_InviteListItem instead.
    /// </summary>
    public FriendData m_FriendData;

    private GameObject m_GiftSendPopup;
    private GameObject m_CloseBtnObj;
    private GameObject m_GiftBtnObj;
    private GameObject m_GiftIconObj;
    private GameObject m_RewardCountObj;
    private GameObject m_GiftCommentObj;
    private GameObject m_GiftTitleObj;
    /// <summary>
    /// After a successful gift, m_FriendItemUI is checked first and m_BragListItem only if it is
    /// null; m_InviteListItem must be set for INVITE.
    /// </summary>
    public FriendListItemUI m_FriendItemUI;
    public InviteListItem m_InviteListItem;
    public BragListItem m_BragListItem;

    private UILabel m_GiftTitle;
    private UILabel m_GiftComment;
    private UISprite m_GiftIcon;

    private GameObject m_GUIParent;
    private UILabel m_RewardCount;
    /// <summary>
    /// Holds a successful invite response so KakaoMsgCallBack, which runs later, can still show the
    /// server's notice message.
    /// </summary>
    private SendInviteCBData tempInvitecbData;

    public override void LoadPopup()
    {
        // The indicator stays up until LateLoadPopup has filled the labels.
        Global.Inst.LoadingUI.Show(true);
        FindGameObjects();
    }

    public override void LateLoadPopup()
    {
        // Must precede SetUIData, which writes to the sprite and labels this call looks up.
        InitUIControls();
        SetUIData();
        Global.Inst.LoadingUI.Show(false);
    }

    public override void DestroyPopup()
    {
        Destroy(m_GiftSendPopup);
    }

    private void FindGameObjects()
    {
        m_GUIParent = Global.Inst.GUIParentObj;
        // 선물창 팝업
        m_GiftSendPopup = Instantiate(Resources.Load("Popup/GiftSendPopup")) as GameObject;
        m_GiftSendPopup.transform.parent = m_GUIParent.transform;
        m_GiftSendPopup.transform.localScale = new Vector3(1, 1, 1);
        m_GiftSendPopup.transform.localPosition = new Vector3(0, 0, -400.0f);

        // 닫기 버튼
        m_CloseBtnObj = m_GiftSendPopup.transform.FindChild("CloseBtn").gameObject;
        // 보내기 버튼
        m_GiftBtnObj = m_GiftSendPopup.transform.FindChild("GiftSend").gameObject;
        m_GiftIconObj = m_GiftBtnObj.transform.FindChild("Icon").gameObject;
        m_RewardCountObj = m_GiftBtnObj.transform.FindChild("RewardCount").gameObject;
        // 보내기할 메시지 제목 
        m_GiftTitleObj = m_GiftSendPopup.transform.FindChild("GiftTitle").gameObject;
        // 보내기할 메시지 내용 
        m_GiftCommentObj = m_GiftSendPopup.transform.FindChild("GiftComment").gameObject;
    }

    private void InitUIControls()
    {
        UIEventListener.Get(m_CloseBtnObj).onClick += OnCloseBtnClick;
        UIEventListener.Get(m_GiftBtnObj).onClick += OnGiftBtnClick;

        m_GiftIcon = m_GiftIconObj.GetComponent<UISprite>();
        m_GiftTitle = m_GiftTitleObj.GetComponent<UILabel>();
        m_GiftComment = m_GiftCommentObj.GetComponent<UILabel>();

        m_RewardCount = m_RewardCountObj.GetComponent<UILabel>();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        m_GiftSendPopup.SetActive(false);

        Global.Inst.PopupMgr.DestroyPopup(this);
    }

    private void OnGiftBtnClick(GameObject go)
    {
        // The indicator is hidden by whichever callback ends the flow: SendGiftCallBack,
        // SendInviteCallBack or KakaoMsgCallBack.
        Global.Inst.LoadingUI.Show(true);

        // The gift and both brag types make the same request and differ only in the message type
        // passed; NONE sends no request.
        if (m_MessageType == messageType.SEND_GIFT)
        {
            Global.Inst.NetworkMgr.SendGiftMessage(DataManager.Inst.PlayerData.ID, m_FriendData.ID, m_MessageType, SendGiftCallBack);
        }
        //랭크 떡밥
        else if (m_MessageType == messageType.BRAG_RANK)
        {
            Global.Inst.NetworkMgr.SendGiftMessage(DataManager.Inst.PlayerData.ID, m_FriendData.ID, m_MessageType, SendGiftCallBack);
        }
        //점수 떡밥
        else if (m_MessageType == messageType.BRAG_SCORE)
        {
            Global.Inst.NetworkMgr.SendGiftMessage(DataManager.Inst.PlayerData.ID, m_FriendData.ID, m_MessageType, SendGiftCallBack);
        }
        else if (m_MessageType == messageType.INVITE)
        {
            // An invite passes the list item's friend ID and hashed ID together with
            // m_RewardGiftType.
            Global.Inst.NetworkMgr.SendInviteMessage(DataManager.Inst.PlayerData.ID, m_InviteListItem.m_FriendData.ID
                , m_InviteListItem.m_FriendData.Hashed_id, m_RewardGiftType, SendInviteCallBack);
        }
    }

    public void SetUIData()
    {
        string m_msgTitle = string.Empty;
        string m_Comment = string.Empty;

        // The first chain sets the icon, reward count and title by reward type, and Snow sets only
        // the icon. The second chain overwrites the title with the send prompt for the gift and
        // brag types, so the heart and fish titles remain only for INVITE.
        if (m_RewardGiftType == RewardGiftType.Heart)
        {
            m_GiftIcon.spriteName = "Common_img_heart";
            m_RewardCount.text = DataManager.Inst.PlayerData.setup_data.invitation_reward_heart_amount.ToString();
            m_GiftTitle.text = string.Format(KAKAO_HEART_MESSAGE, m_FriendData.NickName);
        }

        else if (m_RewardGiftType == RewardGiftType.Snow)
        {
            m_GiftIcon.spriteName = "Common_img_snow";
        }

        else if (m_RewardGiftType == RewardGiftType.Fish)
        {
            m_GiftIcon.spriteName = "Common_img_fish";
            m_RewardCount.text = DataManager.Inst.PlayerData.setup_data.invitation_reward_gold_amount.ToString();

            m_GiftTitle.text = string.Format(KAKAO_FISH_MESSAGE, m_FriendData.NickName);
        }
        else
        {
            DebugUtils.AssertFail("Not exist Reward Data");
        }

        //rank,brag 공용
        if (m_MessageType == messageType.SEND_GIFT)
        {
            m_GiftTitle.text = string.Format(KAKAO_SEND_RANK_MESSAGE, m_FriendData.NickName);
            // The letter templates come from setup data; the placeholders in them are filled
            // below.
            m_msgTitle = DataManager.Inst.PlayerData.setup_data.message_letter;
        }
        else if (m_MessageType == messageType.BRAG_RANK)
        {
            m_GiftTitle.text = string.Format(KAKAO_SEND_RANK_MESSAGE, m_FriendData.NickName);
            m_msgTitle = DataManager.Inst.PlayerData.setup_data.message_brag_rank_letter;
        }
        else if (m_MessageType == messageType.BRAG_SCORE)
        {
            m_GiftTitle.text = string.Format(KAKAO_SEND_RANK_MESSAGE, m_FriendData.NickName);
            m_msgTitle = DataManager.Inst.PlayerData.setup_data.message_brag_score_letter;
        }
        else if (m_MessageType == messageType.INVITE)
        {
            m_msgTitle = DataManager.Inst.PlayerData.setup_data.invitation_letter;
        }
        else
        {
            DebugUtils.AssertFail("Not exist Reward Data");  
        }

        // Placeholders are replaced by plain text substitution: with player P and friend F, the
        // template "{sender} to {receiver}" becomes "P to F".
        m_Comment = m_msgTitle.Replace("{receiver}", m_FriendData.NickName);
        m_Comment = m_Comment.Replace("{sender}", DataManager.Inst.PlayerData.NickName);

        // {score} is replaced only while a MainGame instance exists; otherwise the placeholder
        // stays in the comment unchanged.
        if (MainGame.instance != null)
        {
            m_Comment = m_Comment.Replace("{score}", MainGame.instance.totalScore.ToString());
        }
        
        m_GiftComment.text = m_Comment;

        // The sprite name may have changed above, so the icon is resized to the new sprite's
        // native pixel size.
        m_GiftIcon.MakePixelPerfect();
    }

    /// <summary>
    /// Code 0 is success, SendInviteCBData.NO_TIME means the friend is still on invite cooldown,
    /// and any other code shows the server's message.
    /// </summary>
    public void SendInviteCallBack(SendInviteCBData cbData)
    {
        // When a Kakao send is started, KakaoMsgCallBack rather than this method hides the
        // indicator and destroys the popup.
        bool    isSendKakaoMessage = false;

        if (cbData.Result.Code == 0)
        {
 	        tempInvitecbData = cbData;
            
            // Records the current server timestamp as the friend's invite reset point, copies it
            // into the player's friend data, and stores the local time of this update as binary.
            m_InviteListItem.m_FriendData.InviteResetSec = Global.Inst.ConvertToGameServerUnixTimestamp(DateTime.Now);
            DataManager.Inst.PlayerData.InitInviteTimeFromFriend(m_InviteListItem.m_FriendData.ID, m_InviteListItem.m_FriendData.InviteResetSec);
            m_InviteListItem.m_FriendData.InviteUpdatedTime = DateTime.Now.ToBinary();
            
            m_InviteListItem.SetInviteBlockState(true);
            
            //update friend count
            DataManager.Inst.PlayerData.DayInviteCount = cbData.InviteCount;

            // Kakao is used only when setup data leaves invitations enabled (flag 0) and the
            // device is iPhone or Android. Otherwise an alert shows the server notice, or the
            // default success text when the notice is empty.
            if ((DataManager.Inst.PlayerData.setup_data.m_invitation_disabled == 0)
                && ((Global.Inst.IsIPhone() == true) || (Global.Inst.IsAndroid() == true)))
            {
                isSendKakaoMessage = true;
                KakaoUtil.SendKakaoMessage(messageType.INVITE, m_InviteListItem.m_FriendData, KakaoMsgCallBack);
            }
            else
            {
                AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
                if (cbData.notice_message != string.Empty)
                    alert.SetMessageText(cbData.notice_message);
                else
                    alert.SetMessageText(SEND_MESSAGE_SUCCESS);
            }
        }
        else if (cbData.Result.Code == SendInviteCBData.NO_TIME)
        {
            //초대가 불가능한 친구 정보 업데이트.
            m_InviteListItem.m_FriendData.InviteResetSec = cbData.InviteRemainTime + Global.Inst.ConvertToGameServerUnixTimestamp(DateTime.Now) - DataManager.Inst.PlayerData.setup_data.m_invitation_interval_time;
            // The reset point set on the line above is back-dated by the configured interval. With
            // 600 s remaining, an interval of 3600 and server time T, it becomes T − 3000, which
            // is where T plus the remaining time lands after one full interval.
            DataManager.Inst.PlayerData.InitInviteTimeFromFriend(m_InviteListItem.m_FriendData.ID, m_InviteListItem.m_FriendData.InviteResetSec);
            m_InviteListItem.m_FriendData.InviteUpdatedTime = DateTime.Now.ToBinary();
            
            m_InviteListItem.SetInviteBlockState(true);

            // The server's message is replaced by local text before it is shown.
            cbData.Result.Message = "이미 초대메시지를 보낸 친구입니다.";

            AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
            alert.SetMessageText(cbData.Result.Message);
        }
        else
        {
            AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
            alert.SetMessageText(cbData.Result.Message);
        }

        // Without a Kakao send in flight, the flow ends here.
        if (isSendKakaoMessage == false)
        {
            Global.Inst.LoadingUI.Show(false);
            Global.Inst.PopupMgr.DestroyPopup(this);
        }

        // Cleared on every path; KakaoMsgCallBack reads m_FriendData and tempInvitecbData, not
        // this field.
        m_InviteListItem = null;
    }

    /// <summary>
    /// GiftResetSec minus the seconds elapsed since GiftUpdatedTime, which is stored with
    /// DateTime.ToBinary and read back with FromBinary.
    /// </summary>
    private float GetGiftLeftSec()
    {
        float secElapsed = (float)(System.DateTime.Now - System.DateTime.FromBinary(m_FriendData.GiftUpdatedTime)).TotalSeconds;

        return m_FriendData.GiftResetSec - secElapsed;
    }

    private void SendGiftCallBack(SendGiftCBData cbData)
    {
        if (cbData.Result.Code == 0)
        {
            // Only a friend-list item gets its gift timestamps updated and its buttons refreshed;
            // a brag list item is only blocked.
            if (m_FriendItemUI != null)
            {
                m_FriendData.GiftResetSec = Global.Inst.ConvertToGameServerUnixTimestamp(DateTime.Now);
                DataManager.Inst.PlayerData.InitAppFriendGiftTimeByFriend(m_FriendData.ID, m_FriendData.GiftResetSec);
                m_FriendData.GiftUpdatedTime = DateTime.Now.ToBinary();

                m_FriendItemUI.UpdateButtonState();
            }

            else if (m_BragListItem != null)
            {
                m_BragListItem.SetBlockState(true);
            }

            // On phones the Kakao callback shows the alert, clears the state and destroys the
            // popup; elsewhere this branch does it at once.
            if (Global.Inst.IsAndroid() || Global.Inst.IsIPhone())
            {
                KakaoUtil.SendKakaoMessage(m_MessageType, m_FriendData, KakaoMsgCallBack);
            }
            else
            {
                Global.Inst.LoadingUI.Show(false);
                AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
                alert.SetMessageText(SEND_MESSAGE_SUCCESS);

                m_MessageType = messageType.NONE;
                m_FriendData = null;

                Global.Inst.PopupMgr.DestroyPopup(this);
            }
        }
        else
        {
            Global.Inst.LoadingUI.Show(false);
            if (cbData.Result.Code == SendGiftCBData.NO_TIME)
            {
                // The gap is GiftRemainTime seconds as a TimeSpan. For example, 5400 s gives 1 h
                // 30 min and the hours-and-minutes text, while 1500 s gives 0 h 25 min and the
                // minutes-only text; {1:00} pads to two digits.
                TimeSpan gap = System.DateTime.Now.AddSeconds(cbData.GiftRemainTime) - System.DateTime.Now;
                if (gap.Hours > 0)
                    cbData.Result.Message = string.Format("{0} 팽에게 메시지 전송은 {1:00}시간 {2:00} 분 후에 가능합니다. 잠시 후 다시 시도해주세요.", m_FriendData.NickName, gap.Hours, gap.Minutes);
                else    
                    cbData.Result.Message = string.Format("{0} 팽에게 메시지 전송은 {1:00}분 후에 가능합니다. 잠시 후 다시 시도해주세요.", m_FriendData.NickName, gap.Minutes);

                // Back-dated by the message interval in the same way as the invite reset point.
                m_FriendData.GiftResetSec = cbData.GiftRemainTime + Global.Inst.ConvertToGameServerUnixTimestamp(DateTime.Now) - DataManager.Inst.PlayerData.setup_data.m_message_interval_time;
                DataManager.Inst.PlayerData.InitAppFriendGiftTimeByFriend(m_FriendData.ID, m_FriendData.GiftResetSec);
                DataManager.Inst.PlayerData.InitAppFriendGiftTimeByFriend(m_FriendData.ID, m_FriendData.GiftResetSec);

                if (m_FriendItemUI != null)
                {
                    m_FriendItemUI.UpdateButtonState();
                }
            }
            else if (cbData.Result.Code == SendGiftCBData.NO_USER)
            {
                cbData.Result.Message = "존재하지 않는 사용자입니다." +
                    "확인 후 다시 시도해주세요.";
            }
            else if (cbData.Result.Code == SendGiftCBData.NO_COUNT)
            {
                cbData.Result.Message = "하루에 보낼 수 있는 메시지 수를 초과하셨네요." +
                    "내일 다시 보내주세요";
            }
            else if (cbData.Result.Code == SendGiftCBData.BLOCKED_USER)
            {
                // Marks the friend as blocked so the refreshed friend item shows that state.
                m_FriendData.MsgBlocked = true;
                if (m_FriendItemUI != null)
                {
                    m_FriendItemUI.UpdateButtonState();
                }

                cbData.Result.Message = string.Format("{0} 팽은 메시지를 수신할 수 없는 상태입니다.", m_FriendData.NickName);
            }

            // Every failure code, including ones not matched above, ends with an alert carrying
            // the message and the popup's destruction.
            AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
            alert.SetMessageText(cbData.Result.Message);

            Global.Inst.PopupMgr.DestroyPopup(this);
        }
    }

    /// <summary>
    /// The Kakao log level comes from setup data: 1 logs only failures, 2 logs every result, and
    /// any other value logs nothing.
    /// </summary>
    private void KakaoMsgCallBack(bool success, KakaoUtil.StatusCode statusCode)
    {
        Global.Inst.LoadingUI.Show(false);
        if (DataManager.Inst.PlayerData.setup_data.m_log_kakao_level == 1)
        {
            if (!success)
            {
                Global.Inst.NetworkMgr.LogKakao(DataManager.Inst.PlayerData.ID, m_FriendData.ID, (int)m_MessageType, (int)statusCode);
            }
        }
        else if (DataManager.Inst.PlayerData.setup_data.m_log_kakao_level == 2)
        {
            Global.Inst.NetworkMgr.LogKakao(DataManager.Inst.PlayerData.ID, m_FriendData.ID, (int)m_MessageType, (int)statusCode);
        }

        // The gift and brag types always get the success alert, whatever Kakao reported. An invite
        // shows the server notice or the default text on success, and Kakao's error text on
        // failure.
        if ((m_MessageType != messageType.INVITE) || success) 
        {
            AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
            if (m_MessageType == messageType.INVITE 
                && tempInvitecbData.notice_message != string.Empty)
                alert.SetMessageText(tempInvitecbData.notice_message);
            else
                alert.SetMessageText(SEND_MESSAGE_SUCCESS);
        }
        else
        {
            string errorMsg = KakaoUtil.getErrorMessage(statusCode);
            Debug.Log("errorMsg :" + errorMsg);
            AlertPopup alert = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
            alert.SetMessageText(errorMsg);
        }

        // Reset before destruction so this instance keeps no friend or type.
        m_MessageType = messageType.NONE;
        m_FriendData = null;

        Global.Inst.PopupMgr.DestroyPopup(this);   
    }
}
