/*
 * Wraps the Kakao calls for sending game messages, logging out and unregistering, and turns their
 * JSON replies into a success flag, a StatusCode and Korean error text for the user. Each public
 * request stores the caller's delegate in static state, then calls NorrodorKakao with a private
 * reply handler. That handler deserializes the reply with JsonUtil, classifies it through
 * CheckStatusCode, then invokes and clears the stored delegate. Message delegates wait in a FIFO
 * queue, while logout and unregister hold one delegate each. The class also copies profile and
 * friend dictionaries into PlayerData and FriendData.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class KakaoUtil
{
    private const string MESSAGE_FAIL = "카카오 메세지 전송에 실패했습니다.\n{0}";
    /// <summary>
    /// The {0} slot is filled by string.Format with the error text from CheckStatusCode, and the
    /// result is shown in an alert popup when logout fails.
    /// </summary>
    private const string LOGOUT_FAIL = "카카오 로그아웃 처리에 실패했습니다.\n[실패메세지] {0}";
    private const string UNREGISTER_FAIL = "카카오 게임탈퇴 처리에 실패했습니다.\n[실패메세지] {0}";
    private const string INVITE_MESSAGE = "'{0}' 님과 함께 친구들을 구출하러 달려보아요!";
    private const string GIFT_MESSAGE_FISH = "'{0}' 님이 물고기 선물을 보내왔어요~\n어서 접속해서 확인해 보세요!";
    private const string GIFT_MESSAGE_HEART = "'{0}' 님이 하트 선물을 보내왔어요~\n어서 접속해서 확인해 보세요!";

    public delegate void SendMsgCallBack (bool success, StatusCode code);
    public delegate void LogoutCallBack (bool success);
    public delegate void UnregisterCallBack (bool success);

    /// <summary>
    /// These numbers are compared against the reply's "status" field after a cast from long. A
    /// number not listed here still casts without error and falls to the default branch of the
    /// switches below.
    /// </summary>
    public enum StatusCode : int
    {
        None = -1,
        Success = 0,
        NotSupportedInGuestMode = 8,
        SuccessNotVerified = 10,
        Error = -500,
        InsufficientPermission = -100,
        InviteMessageBlocked = -17,
        MessageBlockUser = -16,
        UnregisterdUser = -13,
        InvalidRequest = -12,
        DeactivatedUser = -11,
        NotFound = -10,
        UnderMaintenance = -9798,
        NotLogin = 200,
        ExceedInviteChatLimit = -31,
        ExceedInviteDailyLimit = -32,
    }

    /// <summary>
    /// Logout and unregister each keep a single slot, so a second request made before the first
    /// reply arrives replaces the earlier caller's delegate.
    /// </summary>
    static private LogoutCallBack m_LogoutCallBack;
    static private UnregisterCallBack m_UnregisterCallBack;

    /// <summary>
    /// Holds a message delegate only while it is being invoked in SendKakaoMessageCallBack, and is
    /// reset to null right after.
    /// </summary>
    static private SendMsgCallBack	m_MessageCallBack = null;
    // 보낸 순서대로 답이 오므로 답을 기다리는 메시지의 콜백을 순서대로 둔다
    static private Queue<SendMsgCallBack> m_PendingMessageCallBacks = new Queue<SendMsgCallBack>();
    /// <summary>
    /// Shared slot for the status code of the latest message reply; CheckStatusCode writes it and
    /// the dequeued delegate receives it.
    /// </summary>
    static private StatusCode		m_MessageStatusCode;

    /// <summary>
    /// Overload for callers that need only the flag and text; the parsed code is discarded.
    /// </summary>
    public static bool CheckStatusCode (Dictionary<string, object> dataDict, out string errorMsg)
    {
        StatusCode result;
        return CheckStatusCode (dataDict, out errorMsg, out result);
    }

    /// <summary>
    /// Reads "status" and "message" from a deserialized reply and reports success only for Success
    /// (0) or SuccessNotVerified (10). For example, status -9798 returns false with the maintenance
    /// notice. A reply without "status" leaves the code at None and gives the default text with
    /// error code -1.
    /// </summary>
    public static bool CheckStatusCode (Dictionary<string, object> dataDict, out string errorMsg, out StatusCode statusCode)
    {
        statusCode = StatusCode.None;
        errorMsg = string.Empty;
        bool success = false;
        string message = string.Empty;
        object temp;

        // Unboxing with (long) requires the deserializer to box the number as long; a value boxed
        // as another type throws InvalidCastException.
        if (dataDict.TryGetValue ("status", out temp)) {
            statusCode = (StatusCode)((long)temp);
        }
        if (dataDict.TryGetValue ("message", out temp)) {
            message = (string)temp;
        }

        // On success errorMsg stays empty, so callers can rely on the flag rather than on the
        // text.
        switch (statusCode) {
        case StatusCode.Success:
        case StatusCode.SuccessNotVerified:
            success = true;
            break;
        case StatusCode.NotSupportedInGuestMode:
            errorMsg = "게스트 로그인 상태에서는 지원하지 않는 기능입니다.";
            break;
        case StatusCode.Error:
            // Only this case adds the server's own message, giving text such as "오류발생(-500): "
            // followed by the reply's message.
            errorMsg = "오류발생(" + (int)statusCode + "): " + message;
            break;
        case StatusCode.InsufficientPermission:
            errorMsg = "권한이 부여되지 않은 정보를 요청하였습니다.";
            break;
        case StatusCode.InviteMessageBlocked:
            errorMsg = "초대 메세지 수신을 차단한 친구입니다.";
            break;
        case StatusCode.MessageBlockUser:
            errorMsg = "게임 메세지 수신을 차단한 친구입니다.";
            break;
        case StatusCode.UnregisterdUser:
            errorMsg = "등록되지 않은 사용자입니다.";
            break;
        case StatusCode.InvalidRequest:
            errorMsg = "잘못된 정보 요청입니다.";
            break;
        case StatusCode.DeactivatedUser:
            errorMsg = "탈퇴한 사용자입니다.";
            break;
        case StatusCode.NotFound:
            errorMsg = "카카오 계정 정보를 찾을 수 없습니다.";
            break;
        case StatusCode.UnderMaintenance:
            errorMsg = "카카오 서버 점검중입니다.";
            break;
        case StatusCode.NotLogin:
            errorMsg = "카카오에 로그인 되지 않은 계정입니다.";
            break;
        case StatusCode.ExceedInviteChatLimit:
            errorMsg = "이미 초대메시지를 보낸 사용자입니다.\n다음에 다시 보내주세요.";
            break;
        case StatusCode.ExceedInviteDailyLimit:
            errorMsg = "하루에 보낼 수 있는 초대메시지 수를 초과하셨네요." +
                "내일 다시 보내주세요.";
            break;
        default:
            // Unlisted codes, including None, show their number, so status 5 gives "(오류코드: 5)".
            errorMsg = "카카오 서버와 통신 중 오류가 발생했습니다.(오류코드: " + (int)statusCode + ")";
            break;
        }


        return success;
    }

    /// <summary>
    /// 카카오 코드별 메시지
    /// </summary>
    /// <returns>The error message.</returns>
    /// <param name="statusCode">Code.</param>
    public static string getErrorMessage(StatusCode statusCode){
        string message = string.Empty;
        switch (statusCode) {
        case StatusCode.Success:
        case StatusCode.SuccessNotVerified:
            break;
        case StatusCode.NotSupportedInGuestMode:
            message = "게스트 로그인 상태에서는 지원하지 않는 기능입니다.";
            break;
        case StatusCode.Error:
            message = "오류발생(" + (int)statusCode + ")";
            break;
        case StatusCode.InsufficientPermission:
            message = "권한이 부여되지 않은 정보를 요청하였습니다.";
            break;
        case StatusCode.InviteMessageBlocked:
            message = "초대 메세지 수신을 차단한 친구입니다.";
            break;
        case StatusCode.MessageBlockUser:
            message = "게임 메세지 수신을 차단한 친구입니다.";
            break;
        case StatusCode.UnregisterdUser:
            message = "등록되지 않은 사용자입니다.";
            break;
        case StatusCode.InvalidRequest:
            message = "잘못된 정보 요청입니다.";
            break;
        case StatusCode.DeactivatedUser:
            message = "탈퇴한 사용자입니다.";
            break;
        case StatusCode.NotFound:
            message = "카카오 계정 정보를 찾을 수 없습니다.";
            break;
        case StatusCode.UnderMaintenance:
            message = "카카오 서버 점검중입니다.";
            break;
        case StatusCode.NotLogin:
            message = "카카오에 로그인 되지 않은 계정입니다.";
            break;
        case StatusCode.ExceedInviteChatLimit:
            message = "이미 초대메시지를 보낸 사용자입니다. " +
                  "다음에 다시 보내주세요.";
            break;
        case StatusCode.ExceedInviteDailyLimit:
            message = "하루에 보낼 수 있는 초대메시지 수를 초과하셨네요." +
                "내일 다시 보내주세요.";
            break;
        default:
            message = "카카오 서버와 통신 중 오류가 발생했습니다.(오류코드: " + (int)statusCode + ")";
            break;
        }

        return message;
    }

    /// <summary>
    /// Overwrites only the fields whose keys are present, so an absent key keeps the value
    /// PlayerData already held.
    /// </summary>
    public static void SetKakaoPlayerData (Dictionary<string, object> myInfo, PlayerData playerData)
    {
        object temp = null;
        if (myInfo.TryGetValue ("user_id", out temp)) {
            // ToString accepts the id whatever boxed type it arrives as, unlike the direct casts
            // used for the other fields.
            playerData.ID = temp.ToString ();
            Debug.Log("playerData.ID :"+playerData.ID);
        }
        if (myInfo.TryGetValue ("message_blocked", out temp)) {
            playerData.MsgBlockedKakao = (bool)temp;
        }
        if (myInfo.TryGetValue ("nickname", out temp)) {
            playerData.NickName = (string)temp;
        }
        if (myInfo.TryGetValue ("profile_image_url", out temp)) {
            playerData.PictureUrl = (string)temp;
        }
        if (myInfo.TryGetValue ("hashed_talk_user_id", out temp)) {
            playerData.Hashed_talk_user_id = (string)temp;
        }
        // Picture is cleared unconditionally, so any image held from an earlier profile is dropped
        // even if the URL is unchanged.
        playerData.Picture = null;
    }

    /// <summary>
    /// Clears the friend lists first, then rebuilds two separate collections from the reply: app
    /// friends into AppFriendDict and AppFriendList, and other friends into FriendDict and
    /// FriendList. A missing key leaves that collection empty.
    /// </summary>
    public static void SetKakaoFriendsData (Dictionary<string, object> friendsInfo, PlayerData playerData)
    {
        playerData.ClearFriendList ();
        object temp = null;
        List<object> tempList = null;
        int count = 0;
        Dictionary<string, object> tempInfo = null;
        FriendData friendData = null;
        if (friendsInfo.TryGetValue ("app_friends_info", out temp)) {
            tempList = (List<object>)temp;
            count = tempList.Count;
            for (int i = 0; i < count; i++) {
                tempInfo = (Dictionary<string, object>)tempList [i];
                friendData = new FriendData ();

                SetKakaoFriendData (tempInfo, friendData);

                // The dictionary and the list are filled together so both hold the same entries.
                // Dictionary.Add throws if two entries share an ID.
                playerData.AppFriendDict.Add (friendData.ID, friendData);
                playerData.AppFriendList.Add (friendData);
            }
        }
        if (friendsInfo.TryGetValue ("friends_info", out temp)) {
            tempList = (List<object>)temp;
            count = tempList.Count;
            for (int i = 0; i < count; i++) {
                tempInfo = (Dictionary<string, object>)tempList [i];
                friendData = new FriendData ();

                SetKakaoFriendData (tempInfo, friendData);

                playerData.FriendDict.Add (friendData.ID, friendData);
                playerData.FriendList.Add (friendData);
            }

            // Sorting runs only when "friends_info" was present, after every friend has been
            // added.
            playerData.SortFriendInviteList();
        }
    }

    public static void SendKakaoMessage(messageType type, FriendData recv, SendMsgCallBack callBack)
    {
        // The delegate is queued before the send, so it is already waiting when
        // SendKakaoMessageCallBack dequeues it for the matching reply.
        m_PendingMessageCallBacks.Enqueue(callBack);

        string msg = string.Empty;
        string msgDesc = string.Empty;
        // Picks the template text from setup_data by message type; a type outside these four
        // leaves msg as an empty string.
        switch (type)
        {
        case messageType.INVITE:
                msg = DataManager.Inst.PlayerData.setup_data.invitation_letter;
                break;
        case messageType.SEND_GIFT:
                msg = DataManager.Inst.PlayerData.setup_data.message_letter;
                break;
        case messageType.BRAG_RANK:
                msg = DataManager.Inst.PlayerData.setup_data.message_brag_rank_letter;
                break;
        case messageType.BRAG_SCORE:
                msg = DataManager.Inst.PlayerData.setup_data.message_brag_score_letter;
                break;

        }
        // Fills the template placeholders, so "{sender} → {receiver}" becomes the player's
        // nickname followed by the recipient's nickname.
        msg = msg.Replace("{receiver}", recv.NickName);
        msg = msg.Replace("{sender}", DataManager.Inst.PlayerData.NickName);

        // Without a running MainGame the "{score}" placeholder is left in the text as written.
        if (MainGame.instance != null)
        {
            msg = msg.Replace("{score}", MainGame.instance.totalScore.ToString());
        }

        // msgDesc is still empty here; the recipient is addressed by the ID copied in
        // SetKakaoFriendData.
        NorrodorKakao.KakaoSendMsg (recv.ID, msg, msgDesc, SendKakaoMessageCallBack);
    }

    public static void KakaoLogout (LogoutCallBack callBack)
    {
        m_LogoutCallBack = callBack;
        NorrodorKakao.KakaoLogout (KakaoLogoutCallBack);
    }

    public static void KakaoUnregister (UnregisterCallBack callBack)
    {
        m_UnregisterCallBack = callBack;
        NorrodorKakao.KakaoUnregist (KakaoUnregisterCallBack);
    }

    /// <summary>
    /// Each reply takes the oldest queued delegate, pairing replies with sends by order rather than
    /// by any ID in the reply.
    /// </summary>
    static void SendKakaoMessageCallBack (string resultMsg)
    {
        Dictionary<string, object> jsonDic = JsonUtil.JsonDeserialize(resultMsg);
        string message = string.Empty;

        // Writes the parsed code into the shared field, which is then handed to the delegate.
        bool success = CheckStatusCode (jsonDic, out message, out m_MessageStatusCode);
        Debug.Log("SendKakaoMessageCallBack :"+success);
        m_MessageCallBack = m_PendingMessageCallBacks.Dequeue ();
        m_MessageCallBack (success, m_MessageStatusCode);
        m_MessageCallBack = null;
    }

    static void ProcessSendMessageErrorDele()
    {
        m_MessageCallBack (false, m_MessageStatusCode);
        m_MessageCallBack = null;
    }

    /// <summary>
    /// NotLogin and UnregisterdUser are also reported as a successful logout, since in both cases
    /// the account is not signed in. Any other failure shows a popup instead of calling back at
    /// once.
    /// </summary>
    static void KakaoLogoutCallBack (string resultMsg)
    {
        Dictionary<string, object> jsonDic = JsonUtil.JsonDeserialize(resultMsg);
        string message = string.Empty;
        StatusCode code;
        bool success = CheckStatusCode (jsonDic, out message, out code);

        if (success)
        {
            Debug.Log("KakaoLogoutCallBack :"+success);
            m_LogoutCallBack (true);
            m_LogoutCallBack = null;
        }
        else if( code == StatusCode.NotLogin || code == StatusCode.UnregisterdUser )
        {
            m_LogoutCallBack (true);
            m_LogoutCallBack = null;
        }
        else
        {
            // Combines the fixed failure heading with the specific reason from CheckStatusCode.
            message = string.Format( LOGOUT_FAIL, message );

            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
            popup.SetMessageText( message );
            // The caller's delegate is held until the popup invokes ProcessLogoutErrorDele, so the
            // caller learns of the failure only after the alert has been handled.
            popup.SetDelegate( ProcessLogoutErrorDele );
        }
    }

    // 실패시 콜백이 호출되도록 delegate를 만들어서 넘김
    static void ProcessLogoutErrorDele()
    {
        m_LogoutCallBack( false );
        m_LogoutCallBack = null;
    }

    /// <summary>
    /// Follows the same pattern as KakaoLogoutCallBack, but only UnregisterdUser is treated as
    /// success. Other failures go through a popup whose delegate reports false.
    /// </summary>
    static void KakaoUnregisterCallBack (string resultMsg)
    {
        Dictionary<string, object> jsonDic = JsonUtil.JsonDeserialize(resultMsg);

        string message = string.Empty;
        StatusCode code;
        bool success = CheckStatusCode (jsonDic, out message, out code);

        if (success)
        {
            m_UnregisterCallBack (true);
            m_UnregisterCallBack = null;
        }
        else if( code == StatusCode.UnregisterdUser )
        {
            // 탈퇴된 계정은 탈퇴처리하는 데 문제가 없으므로 성공 처리
            m_UnregisterCallBack (true);
            m_UnregisterCallBack = null;
        }
        else
        {
            message = string.Format( UNREGISTER_FAIL, message );

            AlertPopup popup = Global.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
            popup.SetMessageText( message );
            // As with logout, m_UnregisterCallBack stays set until the popup calls
            // ProcessUnregisterErrorDele.
            popup.SetDelegate( ProcessUnregisterErrorDele );
        }
    }

    // 실패시 콜백이 호출되도록 delegate를 만들어서 넘김
    static void ProcessUnregisterErrorDele()
    {
        m_UnregisterCallBack( false );
        m_UnregisterCallBack = null;
    }

    /// <summary>
    /// Mirrors SetKakaoPlayerData for one friend, but stores the hashed talk id in Hashed_id. If
    /// "user_id" is absent, ID keeps whatever value a new FriendData starts with before it is used
    /// as the dictionary key.
    /// </summary>
    static void SetKakaoFriendData (Dictionary<string, object> friendInfo, FriendData friendData)
    {
        object temp = null;

        if (friendInfo.TryGetValue ("user_id", out temp)) {
            friendData.ID = temp.ToString();
        }
        if (friendInfo.TryGetValue ("message_blocked", out temp)) {
            friendData.MsgBlockedKakao = (bool)temp;
        }
        if (friendInfo.TryGetValue("nickname", out temp))
        {
            friendData.NickName = (string)temp;
        }
        if (friendInfo.TryGetValue("profile_image_url", out temp))
        {
            friendData.PictureUrl = (string)temp;
        }
        if (friendInfo.TryGetValue ("hashed_talk_user_id", out temp)) {
            friendData.Hashed_id = (string)temp;
        }
        friendData.Picture = null;
    }
}
