using UnityEngine;

/// <summary>
/// 리워드형 이벤트를 처리함 - 보상은 로비 표시시 지급
/// </summary>
[AddComponentMenu("Project/Global/Managers/EventManager")]
public class EventManager : MonoBehaviour
{
    private const string BANNER_EVENT_MESSAGE = "배너 이벤트에 참여해 주셔서 감사합니다!";
    private const string REVIEW_EVENT_MESSAGE = "리뷰 이벤트에 참여해 주셔서 감사합니다!";
    private const string INVITE_EVENT_MESSAGE = "친구초대 이벤트 진행 중! 친구 {0}명을 초대할 때마다 선물을 드려요!";

    // 리워드 호출 델리게이트 변수
    public delegate void RewardDelegate();

    private RewardDelegate m_RewardCallBack;

    // Use this for initialization
    void Start()
    {
        m_RewardCallBack = null;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnApplicationPause(bool pause)
    {
    }

    /// <summary> 로비 진입시 이벤트 체크 및 리워딩 </summary>
    public void SetRewardDelegate(RewardDelegate dele)
    {
        m_RewardCallBack = dele;
    }

    /// <summary> 리워드 패키지 구매 후 이벤트에 의한 콜백함수 추가 </summary>
    public void AddRewardDelegate(RewardDelegate dele)
    {
        m_RewardCallBack += dele;
    }

    /// <summary> 배너 이벤트 체크 </summary>
    private void CheckBannerEvent(object[] param)
    {
    }

    /// <summary>
    /// 리뷰 이벤트 체크
    /// </summary>
    private void CheckReviewEvent()
    {
    }

    private void DoReviewReward()
    {
    }

    /// <summary>
    /// 친구초대 이벤트 체크
    /// </summary>
    private void CheckInviteEvent()
    {
    }

    /// <summary>
    /// 친구초대 이벤트 콜백
    /// </summary>
    private void InviteRewardCallBack()
    {
        if (m_RewardCallBack != null)
        {
            m_RewardCallBack();
            m_RewardCallBack = null;   // 클로져 방지
        }
    }
}
