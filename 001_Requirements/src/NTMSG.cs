/*
 * Holds user-facing Korean message strings as public constants, covering network and server
 * errors, gift and invite limits, purchase checks and login failures. The class has no state or
 * methods. Some strings embed \n line breaks, and those with {n} placeholders need format
 * arguments before they are shown.
 */
using UnityEngine;



public class NTMSG
{
    public const string ERROR_NETWORK = "네트워크 연결이 불안정합니다.\n연결상태를 확인해주세요.";
    public const string ERROR_SERVER = "서버 연결이 원활하지 않습니다.";
    public const string OLD_VERSION = "새로운 버전이 나왔습니다.\n원활한 게임 플레이를 위해 새 버전으로\n업데이트 해주세요.";
    public const string BLOCKED_USER = "게임 접속이 제한된 사용자입니다.";
    public const string TRIAL_EXPIRED = "캐릭터 체험 이벤트가 종료되었습니다.";
    public const string UNREGISTERED_USER = "탈퇴처리 중인 계정입니다.\n 탈퇴신청 후 24시간 동안 재가입하실 수 없습니다.";
    public const string NOCOUNT_GIFT = "하루에 보낼 수 있는 메시지 수를 초과하셨네요." +
                                        "내일 다시 보내주세요";
    /// <summary>
    /// Needs three arguments: {0} for the recipient name, then hours and minutes, each padded to
    /// two digits by {1:00} and {2:00}; for example, 3 and 5 render as "03시간 05 분".
    /// </summary>
    public const string NOTIME_GIFT = "{0} 팽에게 메시지 전송은 " +
                                        "{1:00}시간 {2:00} 분 후에 가능합니다. 잠시 후 다시 시도해주세요.";
    public const string NOTIME_INVITE = "이미 초대메시지를 보낸 친구입니다.";
    /// <summary>
    /// Like NOTIME_GIFT but with minutes only: {1:00} turns 7 into "07".
    /// </summary>
    public const string NOTIME_GIFT_MINITE = "{0} 팽에게 메시지 전송은 " +
                                        "{1:00}분 후에 가능합니다. 잠시 후 다시 시도해주세요.";
    /// <summary>
    /// {0} takes the recipient name.
    /// </summary>
    public const string BLOCKED_GIFT = "{0} 팽은 메시지를 수신할 수 없는 상태입니다.";
    public const string NOUSER_GIFT = "존재하지 않는 사용자입니다." +
                                        "확인 후 다시 시도해주세요.";
    public const string NO_COUNT_INVITE = "초대메시지는 하루 20건까지 보내실 수 있어요. 내일 다시 보내주세요.";
    public const string NO_FAKE_INVITE = "초대할 수 없는 사용자입니다.";
    public const string GAME_QUOTA_INVITE = "펭귄 구출 대작전에서 보낼 수 있는 초대메시지 수가 초과되어 메시지 발송이 어려워요. " +
                                            "내일 다시 시도해주시겠어요?";

    public const string MSG_ERROR_INTERVAL = "잠시 후 다시 시도해주세요.";
    public const string MSG_NOT_ENOUGH_TOKEN = "펭귄알이 부족합니다. \n게임 플레이를 통해 모아보세요.";
    public const string CONFIRM_BUY_FISH = "물고기가 부족합니다.\n충전하시겠어요?";
    public const string CONFIRM_BUY_HEART = "하트가 부족합니다.\n충전하시겠어요?";
    public const string CONFIRM_BUY_SNOW = "눈꽃이 부족합니다.\n충전하시겠어요?";
    public const string ALREADY_BOUGHT = "이미 구매한 아이템입니다.";
    public const string MSG_ALREADY_CLAIMED_MISSION = "이미 보상을 받은 미션입니다.";
    public const string ALREADY_PAID = "이미 지급 처리된 구매입니다.";
    public const string OTHER_USER_PAID = "다른 앱센터 아이디로 이미 캐릭터 지급이 완료된 결제건입니다.";
    public const string NOT_FOUND_MESSAGE = "알 수없는 메시지 입니다.";
    public const string ALREADY_PROCESSED_MESSAGE = "이미 수락한 메시지 입니다.";
    public const string ALREADY_CLAIMED_MISSION = "이미 보상을 받으셨습니다.";

    public const string MSG_ITEM_COUNT_LIMIT = "보유 가능한 아이템 수를 초과하여 구매하실 수 없습니다.";
    public const string MSG_KAKAOLOGIN_FAIL = "카카오 로그인에 실패하였습니다.";
    public const string MSG_KAKAOLOGIN_CANCLE = "카카오 로그인을 취소하였습니다.";
    public const string MSG_KAKAOMYINFO_FAIL = "카카오에서 내 정보를 얻어오지 못했습니다.";
    public const string MSG_KAKAOFRINFO_FAIL = "카카오에서 친구 정보를 얻어오지 못했습니다.";
    public const string MSG_CONFIRM_RELOAD = "다시 시도하시겠습니까?";
    /// <summary>
    /// Needs four arguments: a leading message for {0}, then days unpadded ({1:0}) and hours and
    /// minutes padded to two digits. For example, (msg, 1, 2, 30) renders as "[1일 02시간 30분]" on the
    /// line below msg.
    /// </summary>
    public const string MSG_REMAINTIME = "{0}\n[{1:0}일 {2:00}시간 {3:00}분] 후 재 접속 가능합니다.";
}
