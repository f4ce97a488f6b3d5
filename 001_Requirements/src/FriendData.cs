/*
 * Holds one friend's profile, scores, ranks and send-cooldown values as a mutable record with a
 * plain property for each field. The parameterless constructor sets the fields to empty or zero
 * values. The PlayerData constructor runs it first, then copies identity, picture, block flags and
 * high-score fields from that player. The reported message-block state combines two flags.
 * LoadProfileImage caches the first picture it receives on the instance.
 */
using UnityEngine;

public class FriendData
{
    private string m_ID;
    private int m_Level;
    private string m_NickName;
    private bool m_MessageBlockedKakao;
    private string m_ProfileImgUrl;
    private Texture2D m_ProfileImg;
    private int m_ScoreRank;
    /// <summary>
    /// Neither constructor sets this, so it starts at the int default of 0.
    /// </summary>
    private int m_LastScoreRank;
    private bool m_MessageBlocked;

    private bool m_Unregisterd;             // 가입 여부

    private float m_HeartResetTime;         // 하트 전송 차단 해제 시간    (SEC)
    private int m_GiftResetTime;            // 선물 전송 차단 해제 시간    (SEC)
    private int m_InviteResetTime;          // 친구 초대 차단 해제 시간    (SEC)

    private long m_GiftUpdatedTime;         // 선물 전송 차단 업데이트 시간
    private long m_InviteUpdatedTime;       // 친구 초대 차단 업데이트 시간

    //point
    private int m_highscore_tour;
    private int m_highscore_tour_cid;
    private int m_highscore_tour_num;
    private int m_highscore_last_tour;
    private int m_highscore_last_tour_cid;
    private int m_highscore_last_tour_num;
    private int m_highscore_total;
    private int m_highscore_total_cid;



    /// <summary>
    /// Neither constructor sets this, so it stays null until Hashed_id is assigned.
    /// </summary>
    private string m_hashed_id;

    /// <summary>
    /// Chaining to the parameterless constructor first gives the fields this one does not copy
    /// their zero defaults, such as Level, ScoreRank, the tour_num scores and the reset times.
    /// </summary>
    public FriendData(PlayerData pData)
        : this()
    {
        m_ID = pData.ID;
        m_NickName = pData.NickName;
        m_MessageBlockedKakao = pData.MsgBlockedKakao;
        m_ProfileImgUrl = pData.PictureUrl;
        m_ProfileImg = pData.Picture;

        // The tour, last-tour and total scores come from pData.user_data, while their cid values
        // come from pData itself.
        m_highscore_tour = pData.user_data.highscore_tour;
        m_highscore_tour_cid = pData.highscore_tour_cid;
        m_highscore_last_tour = pData.user_data.highscore_last_tour;
        m_highscore_last_tour_cid = pData.highscore_last_tour_cid;
        m_highscore_total = pData.user_data.highscore_total;
        m_highscore_total_cid = pData.highscore_total_cid;

        m_MessageBlocked = pData.MsgBlocked;
    }

    public FriendData()
    {
        m_ID = string.Empty;
        m_NickName = string.Empty;
        m_MessageBlockedKakao = false;
        m_ProfileImgUrl = string.Empty;
        m_ProfileImg = null;
        m_Level = 0;

        m_ScoreRank = 0;

        m_MessageBlocked = false;

        m_Unregisterd = false;

        m_highscore_tour = 0;
        m_highscore_tour_cid = 0;
        m_highscore_tour_num = 0;
        m_highscore_last_tour = 0;
        m_highscore_last_tour_cid = 0;
        m_highscore_last_tour_num = 0;
        m_highscore_total = 0;
        m_highscore_total_cid = 0;

        // These go through the properties, which write straight to the matching reset and
        // updated-time fields.
        HeartResetSec = 0.0f;                     // 하트 전송 차단 시간
        GiftResetSec = 0;                         // 선물 전송 차단 시간
        InviteResetSec = 0;                       // 친구 초대 차단 시간

        GiftUpdatedTime = 0;
        InviteUpdatedTime = 0;
    }


    #region AcrossInfo

    public string Hashed_id
    {
        get { return m_hashed_id; }
        set { m_hashed_id = value; }
    }

    #endregion

    #region PointInfo

    public int highscore_tour_cid
    {
        get { return m_highscore_tour_cid; }
        set { m_highscore_tour_cid = value; }
    }

    public int highscore_tour_num
    {
        get { return m_highscore_tour_num; }
        set { m_highscore_tour_num = value; }
    }
    public int highscore_last_tour
    {
        get { return m_highscore_last_tour; }
        set { m_highscore_last_tour = value; }
    }
    public int highscore_last_tour_cid
    {
        get { return m_highscore_last_tour_cid; }
        set { m_highscore_last_tour_cid = value; }
    }
    public int highscore_tour
    {
        get { return m_highscore_tour; }
        set { m_highscore_tour = value; }
    }
    public int highscore_last_tour_num
    {
        get { return m_highscore_last_tour_num; }
        set { m_highscore_last_tour_num = value; }
    }
    public int highscore_total
    {
        get { return m_highscore_total; }
        set { m_highscore_total = value; }
    }
    public int highscore_total_cid
    {
        get { return m_highscore_total_cid; }
        set { m_highscore_total_cid = value; }
    }

    #endregion

    #region NickPictureInfo
    public string ID
    {
        get { return m_ID; }
        set { m_ID = value; }
    }

    public string NickName
    {
        get { return m_NickName; }
        set { m_NickName = value; }
    }

    public bool MsgBlockedKakao
    {
        get { return m_MessageBlockedKakao; }
        set { m_MessageBlockedKakao = value; }
    }

    public string PictureUrl
    {
        get { return m_ProfileImgUrl; }
        set { m_ProfileImgUrl = value; }
    }

    public Texture2D Picture
    {
        get { return m_ProfileImg; }
        set { m_ProfileImg = value; }
    }
    #endregion

    public int Level
    {
        get { return m_Level; }
        set { m_Level = value; }
    }

    public int LastScoreRank
    {
        get { return m_LastScoreRank; }
        set { m_LastScoreRank = value; }
    }

    public int ScoreRank
    {
        get { return m_ScoreRank; }
        set { m_ScoreRank = value; }
    }

    public bool MsgBlocked
    {
        // Reports blocked if either flag is set; for example, general false with Kakao true reads
        // as true.
        get { return (m_MessageBlocked || m_MessageBlockedKakao); }
        // The setter writes only the general flag, so setting false cannot clear a Kakao block;
        // MsgBlocked stays true while MsgBlockedKakao is true.
        set { m_MessageBlocked = value; }
    }

    public bool Unregisterd
    {
        get { return m_Unregisterd; }
        set { m_Unregisterd = value; }
    }

    public float HeartResetSec
    {
        get { return m_HeartResetTime; }
        set { m_HeartResetTime = value; }
    }

    public int GiftResetSec
    {
        get { return m_GiftResetTime; }
        set { m_GiftResetTime = value; }
    }

    public int InviteResetSec
    {
        get { return m_InviteResetTime; }
        set { m_InviteResetTime = value; }
    }

    public long GiftUpdatedTime
    {
        get { return m_GiftUpdatedTime; }
        set { m_GiftUpdatedTime = value; }
    }

    public long InviteUpdatedTime
    {
        get { return m_InviteUpdatedTime; }
        set { m_InviteUpdatedTime = value; }
    }

    public void LoadProfileImage(UITexture imageSprite, WWW www, bool resize)
    {
        // A picture already held, whether copied from PlayerData or loaded earlier, is used as is,
        // and www is not read.
        if (m_ProfileImg != null)
        {
            imageSprite.mainTexture = m_ProfileImg;
            return;
        }

        // The texture taken from www is cached on this friend, so later calls reuse it instead of
        // reading www again.
        m_ProfileImg = www.texture;
        imageSprite.mainTexture = m_ProfileImg;
    }
}
