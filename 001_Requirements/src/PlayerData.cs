/*
 * Holds one player's session state: identity, profile picture, friend collections, heart and rank
 * counters, and server data blocks. The constructor creates every collection except
 * AppFriendScoreList, which stays null until a sort. The ranking methods take the valid app
 * friends, add a FriendData built from this player, sort by a score field with the highest first,
 * and set ScoreRank from 1. SortFriendScoreList also sets RankWeek and myDataInFriend, which
 * GetLowerFriend, IsMyScoreUp and InitAppFriendGiftTime then read, so it must run before them.
 * Gift and invite cooldowns are saved in DataManager's config as "ID,seconds" strings, which are
 * parsed into the remain-time dictionaries and onto each FriendData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerData
{
    /// <summary>
    /// Both keys use the same two-slot comma format, matching the "ID,seconds" entries that the
    /// gift and invite methods build by concatenation.
    /// </summary>
    private const string LOCAL_SAVED_FRIEND_GIFT_TIME_KEY = "{0},{1}";
    private const string LOCAL_SAVED_FRIEND_INVITE_TIME_KEY = "{0},{1}";

    private string m_ID;
    private bool m_MessageBlockedKakao;
    private string m_NickName;
    
    //-- profile image 관련
    private string m_ProfileImgUrl;
    private Texture2D m_ProfileImg;
    
    private bool m_MessageBlocked;

    private string m_hashed_talk_user_id;

    private Dictionary<string, FriendData> m_AppFriendDict; 
    /// <summary>
    /// Maps a friend ID to gift reset seconds, kept as the text split from a saved entry; int.Parse
    /// converts it when it is applied to GiftResetSec.
    /// </summary>
    private Dictionary<string, string> m_AppGiftRemainTimeDict;
    /// <summary>
    /// The same ID-to-seconds text map for invites, rebuilt from
    /// ConfigData.LocalSavedInviteTimeKey.
    /// </summary>
    private Dictionary<string, string> m_InviteRemainTimeDict;
    private Dictionary<string, FriendData> m_FriendDict; 
    private List<FriendData> m_AppFriendList; 
    private List<FriendData> m_FriendList; 
    /// <summary>
    /// Null until SortFriendScoreList runs, and null again after ClearFriendList. When set, it
    /// holds the valid friends plus one entry for this player, highest highscore_tour first, so
    /// entry k has ScoreRank k+1.
    /// </summary>
    private List<FriendData> m_AppFriendScoreList;

    //-- 베스트 랭킹 리스트
    private List<FriendData> m_FriendBestRankList;
    private Dictionary<string, FriendData> m_BestRankDict;
    
    //-- 하트
    private float m_HeartGauge;
    private int m_HeartScore;
    private float m_HeartTime;
    private float m_HeartDeltaTime;
    private float m_HeartPlayTime;
    /// <summary>
    /// The player's 1-based position in the last SortFriendScoreList result; it is 0 until a sort
    /// finds this player's ID.
    /// </summary>
    private int m_RankWeek;
    /// <summary>
    /// RankBest and RankLast start at -1 in the constructor, while RankWeek starts at 0.
    /// </summary>
    private int m_RankBest;
    private int m_RankLast;
    private FriendData[] m_friendLastScoreArray;
    private List<StringData> m_InAppPayloads;
    private bool m_BannerRewarded;       // 배너광고로 포인트 수급 완료 여부.
    private int m_DayInviteCount;
    private float m_HeartRegenTime;                              // 하트 충전 시간.
    private float m_InGameHeartRegenTime;                        // 인게임 하트 충전 시간.
    private long m_LastLogoutTime;
    /// <summary>
    /// Holds a DateTime.ToBinary value, since PlayTime decodes it with DateTime.FromBinary; 0 means
    /// no login time is set.
    /// </summary>
    private long m_LoginTime;
    private string m_Accesstoken;
    private Dictionary<string, GiftMessageData> m_GiftMessageDict;
    private int m_GiftMessageCount;

    public string login_notice_message = string.Empty;
    public int highscore_tour_cid = 0;
    public int highscore_total_cid = 0;
    public int highscore_last_tour_cid = 0;
    public FriendData nextFriend = null;
    /// <summary>
    /// SortFriendScoreList sets this to the ranking entry built for this player; each sort replaces
    /// it with a new object.
    /// </summary>
    public FriendData myDataInFriend = null;
    public int guestLoginCount = 0;

    private login_data m_login_data;
    private setup_data m_setup_data;
    private shop_info m_shop_info;
    private user_data m_user_data;
    private user_item m_user_item;

    public DateTime m_StartMessageCountRequestTime;
    public DateTime m_StartFriendListRequestTime;
    public DateTime m_StartRankListRequestTime;
    public bool isfirstFriendListRequest = false;
    public DateTime m_StartMessageListRequestTime;
    private string m_ReviewText = string.Empty;
    private string m_ReviewURL = string.Empty;
    private bool m_ReviewRewarded = false;
    private string m_ReviewRewardText = string.Empty;
    private bool m_EnableGetBestRank = true; // true일때만 리퀘스트 받음
    
    /// <summary>
    /// Result of GetNextValidGameUser, reset to null at the start of each call.
    /// </summary>
    private FriendData NextUser;

    public string ReviewText { get { return m_ReviewText; } set { m_ReviewText = value; } }
    public string ReviewURL { get { return m_ReviewURL; } set { m_ReviewURL = value; } }
    
    public bool isCanRequestBestRank { get { return m_EnableGetBestRank; } set { m_EnableGetBestRank = value; } }
    public login_data login_data { get { return m_login_data; } set { m_login_data = value; } }
    public setup_data setup_data { get { return m_setup_data; } set { m_setup_data = value; } }
    public shop_info shop_info { get { return m_shop_info; } set { m_shop_info = value; } }
    public user_data user_data { get { return m_user_data; } set { m_user_data = value; } }
    public user_item user_item { get { return m_user_item; } set { m_user_item = value; } }
    
    public string ID { get { return m_ID; } set { m_ID = value; } }
    public bool MsgBlockedKakao { get { return m_MessageBlockedKakao; } set { m_MessageBlockedKakao = value; } }
    public string NickName { get { return m_NickName; } set { m_NickName = value; } }
    public string Hashed_talk_user_id { get { return m_hashed_talk_user_id; } set { m_hashed_talk_user_id = value; } }
    public string Accesstoken { get { return m_Accesstoken; } set { m_Accesstoken = value; } }

    public string PictureUrl { get { return m_ProfileImgUrl; } set { m_ProfileImgUrl = value; } }
    public Texture2D Picture   { get { return m_ProfileImg; } set { m_ProfileImg = value; } }
    public bool MsgBlocked { get { return m_MessageBlocked; } set { m_MessageBlocked = value; } }

    //-- 앱에 가입한 유저리스트, 중첩 등록을 막기위해 일단 딕셔너리로 관리
    public Dictionary<string, FriendData> AppFriendDict { get { return m_AppFriendDict; } }

    //-- 베스트 랭킹 리스트
    public Dictionary<string, FriendData> BestRankDict { get { return m_BestRankDict; } }
    //-- 앱에 선물 남은 시간
    public Dictionary<string, string> AppGiftRemainTimeDict { get { return m_AppGiftRemainTimeDict; } }

    //-- 앱에 초대 남은 시간
    public Dictionary<string, string> InviteTimeDict { get { return m_InviteRemainTimeDict; } }
    
    //-- 카카오 프랜드
    public Dictionary<string, FriendData> FriendDict { get { return m_FriendDict; } }
    
    //-- 앱에 가입한 카카오 프랜드
    public List<FriendData> AppFriendList { get { return m_AppFriendList; } }

    //-- 카카오 프랜드 리스트
    public List<FriendData> FriendList { get { return m_FriendList; } }

    public FriendData[] FriendLastScoreArray { get { return m_friendLastScoreArray; } set { m_friendLastScoreArray = value; } }

    //-- 카카오 프랜드 랭킹 리스트
    public List<FriendData> AppFriendScoreList { get { return m_AppFriendScoreList; } set { m_AppFriendScoreList = value; } }

    public List<FriendData> FriendBestRankList { get { return m_FriendBestRankList; } set { m_FriendBestRankList = value; } }
    public List<StringData> InAppPayloadList { get { return m_InAppPayloads; } }
    public Dictionary<string, GiftMessageData> GiftMessageDict { get { return m_GiftMessageDict; } }
    
    public float HeartGauge { get { return m_HeartGauge; } set { m_HeartGauge = value; } }
    
    public int GiftMessageCount { get { return m_GiftMessageCount; } set { m_GiftMessageCount = value; } }
    public int HeartScore { get { return m_HeartScore; } set { m_HeartScore = value; } }
    public float HeartTime { get { return m_HeartTime; } set { m_HeartTime = value; } }
    public float HeartDeltaTime { get { return m_HeartDeltaTime; } set { m_HeartDeltaTime = value; } }
    public float HeartPlayTime { get { return m_HeartPlayTime; } set { m_HeartPlayTime = value; } }
    public int RankWeek { get { return m_RankWeek; } set { m_RankWeek = value; } }
    public int RankBest { get { return m_RankBest; } set { m_RankBest = value; } }
    public int RankLast { get { return m_RankLast; } set { m_RankLast = value; } }
    public string ReviewRewardText { get { return m_ReviewRewardText; } set { m_ReviewRewardText = value; } }
    public bool ReviewRewarded { get { return m_ReviewRewarded; } set { m_ReviewRewarded = value; } }
    public bool BannerRewarded { get { return m_BannerRewarded; } set { m_BannerRewarded = value; } }
    public int DayInviteCount { get { return m_DayInviteCount; } set { m_DayInviteCount = value; } }
    public float HeartRegenTime { get { return m_HeartRegenTime; } set { m_HeartRegenTime = value; } }
    public float InGameHeartRegenTime { get { return m_InGameHeartRegenTime; } set { m_InGameHeartRegenTime = value; } }
    public long LastLogoutTime { get { return m_LastLogoutTime; } set { m_LastLogoutTime = value; } }
    public long LoginTime { get { return m_LoginTime; } set { m_LoginTime = value; } }

    /// <summary>
    /// Elapsed local time since login. If LoginTime encodes 10:00 and the clock reads 10:45, this
    /// gives 45 minutes; a zero LoginTime gives a zero span instead of decoding 0.
    /// </summary>
    public TimeSpan PlayTime
    {
        get
        {
            if (LoginTime == 0)
                return new TimeSpan();

            return DateTime.Now - DateTime.FromBinary(LoginTime);
        }
    }

    /// <summary>
    /// The request timestamps start at the current time; the collection fields are created empty,
    /// except AppFriendScoreList, which is left null.
    /// </summary>
    public PlayerData()
    {
        m_StartFriendListRequestTime = DateTime.Now;
        m_StartMessageListRequestTime = DateTime.Now;
        m_StartRankListRequestTime = DateTime.Now;
        m_StartMessageCountRequestTime = DateTime.Now;
        m_EnableGetBestRank = true;
        highscore_tour_cid = 0;
        highscore_total_cid = 0;
        highscore_last_tour_cid = 0;
        guestLoginCount = 0;
        m_GiftMessageCount = 0;
        m_ReviewURL = string.Empty;
        m_ReviewText = string.Empty;

        m_login_data = new login_data();
        m_setup_data = new setup_data();
        m_shop_info = new shop_info();
        m_user_data = new user_data();
        m_user_item = new user_item();
        
        m_ID = string.Empty;
        m_MessageBlockedKakao = false;
        m_NickName = string.Empty;
        
        m_ProfileImgUrl = string.Empty;
        m_hashed_talk_user_id = string.Empty;
        m_ProfileImg = null;
        m_MessageBlocked = false;
        m_Accesstoken = string.Empty;

        login_notice_message = string.Empty;
        m_ReviewRewardText = "";
        
        m_AppFriendDict = new Dictionary<string, FriendData>();
        m_FriendDict = new Dictionary<string, FriendData>();
        m_AppFriendList = new List<FriendData>();
        m_FriendList = new List<FriendData>();
        m_AppFriendScoreList = null;
        m_AppGiftRemainTimeDict = new Dictionary<string, string>();
        m_InviteRemainTimeDict = new Dictionary<string, string>();
        
        m_FriendBestRankList = new List<FriendData>();
        m_BestRankDict = new Dictionary<string, FriendData>();
        
        m_InAppPayloads = new List<StringData>();
        m_GiftMessageDict = new Dictionary<string, GiftMessageData>();
        
        HeartGauge = 0.0f;
        HeartScore = 0;
        HeartTime = 0.0f;
        HeartDeltaTime = 0.0f;
        HeartPlayTime = 0.0f;
        RankWeek = 0;
        ReviewRewarded = false;
        BannerRewarded = false;
        DayInviteCount = 0;
        HeartRegenTime = 0.0f;
        InGameHeartRegenTime = 0.0f;
        LastLogoutTime = 0;
        LoginTime = 0;
        this.m_RankBest = -1;
        this.m_RankLast = -1;
    }
    
    
    /// <summary>
    /// Total experience for levels 1 through level, summed from GetExpForNextLevel. Level 1 gives
    /// 15, level 2 gives 15 + 18 = 33, and a level of 0 or below gives 0.
    /// </summary>
    public int GetMaxExp(int level)
    {
        var exp = 0;
        for (var i = 1; i <= level; ++i)
            exp += GetExpForNextLevel(i);

        return exp;
    }
    
    /// <summary>
    /// Empties the friend collections and nulls AppFriendScoreList, so the ranking reads need
    /// SortFriendScoreList again. No textures are destroyed here, and once the dictionaries are
    /// empty DestroyFriendImages finds nothing to release, so it has to run before this call.
    /// </summary>
    public void ClearFriendList()
    {
        m_AppFriendDict.Clear();
        BestRankDict.Clear();
        m_FriendDict.Clear();
        m_AppFriendList.Clear();
        m_FriendList.Clear();
        m_AppGiftRemainTimeDict.Clear();
        m_InviteRemainTimeDict.Clear();
        m_FriendBestRankList.Clear();
        m_AppFriendScoreList = null;
    }

    public void LoadProfileImage(UISprite imageSprite, WWW www, bool resize)
    {
        if (m_ProfileImg != null)
        {
            imageSprite.mainTexture = m_ProfileImg;
            return;
        }

        m_ProfileImg = www.texture;
        imageSprite.mainTexture = m_ProfileImg;
        imageSprite.MakePixelPerfect();
    }
    
    /// <summary>
    /// Destroys each friend picture in both dictionaries and nulls the reference. A FriendData held
    /// in both is destroyed only once, because the second pass sees Picture already null.
    /// </summary>
    public void DestroyFriendImages()
    {
        if (m_AppFriendDict != null)
        {
            foreach (FriendData data in m_AppFriendDict.Values)
            {
                if (data.Picture != null)
                    UnityEngine.Object.Destroy(data.Picture);

                data.Picture = null;
            }
        }

        if (m_FriendDict != null)
        {
            foreach (FriendData data in m_FriendDict.Values)
            {
                if (data.Picture != null)
                    UnityEngine.Object.Destroy(data.Picture);

                data.Picture = null;
            }
        }
    }
    
    /// <summary>
    /// Scans AppFriendList for the largest ScoreRank that does not exceed RankWeek, using the ranks
    /// from the last sort. With RankWeek 4 and friends ranked 1, 3 and 6, it returns the rank-3
    /// friend. On equal ranks the later friend wins because of &lt;=, and no match returns null.
    /// </summary>
    public FriendData GetNextValidGameUser()
    {
        List<FriendData> List = AppFriendList;
        NextUser = null;

        foreach (FriendData data in List)
        {
            if (data.ScoreRank <= RankWeek)
            {
                if (NextUser == null || NextUser.ScoreRank <= data.ScoreRank)
                {
                    NextUser = data;
                }
            }
        }
        return NextUser;
    }

    /// <summary>
    /// RankWeek is 1-based, so index RankWeek is the entry just after the player: RankWeek 2 reads
    /// index 2, the rank-3 entry. This needs a sorted list and RankWeek below its Count; otherwise
    /// the indexer throws when the player is last.
    /// </summary>
    public FriendData GetLowerFriend()
    {
        if (AppFriendScoreList[RankWeek] != null)
        {
            Debug.Log("this.RankWeek :" + RankWeek);
            Debug.Log(AppFriendScoreList[RankWeek].NickName);
            return AppFriendScoreList[RankWeek];
        }
        else
        {
            return null;
        }
    }
    
    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so any index from 0 to Count-1 can come
    /// back, including the entry for this player.
    /// </summary>
    public FriendData GetRandomFriend()
    {
        List<FriendData> ScoreList = AppFriendScoreList;
        if ((ScoreList == null) || (ScoreList.Count == 0)) return null;

        return ScoreList[UnityEngine.Random.Range(0, ScoreList.Count)];
    }

    /// <summary>
    /// RankWeek is captured before the re-sort, because the sort overwrites it. A smaller number
    /// afterwards means the player moved up: going from 4 to 2 returns the new rank-3 entry. No
    /// change, a drop, or an old rank of 0 returns null.
    /// </summary>
    public FriendData IsMyScoreUp()
    {
        int NowRank = RankWeek;
        SortFriendScoreList();

        if (NowRank > RankWeek)
        {
            return GetLowerFriend();
        }
        return null;
    }

    // n명의 친구가 오버테이크
    public int OvertakeFriendScoreCount()
    {
        // Counts valid friends, other than this player's ID, whose tour highscore is above the
        // stored user_data score and at or below the live game score. With a stored 100 and a live
        // 250, friends at 150 and 250 count, but friends at 100 and 300 do not.
        int overtake_count = 0;
        
        var valid_list = GetValidFriendList();
        var count = valid_list.Count;
        for (int i = 0; i < count; ++i)
        {
            if (valid_list[i].ID != ID &&
                valid_list[i].highscore_tour <= MainGame.instance.totalScore &&   //-- MainGame 점수는 리얼타임 계산이 되어 있음.
                valid_list[i].highscore_tour > this.m_user_data.highscore_tour)  //-- 하지만 user_data 점수는 동기화가 되어 있지 않음.
            {
                overtake_count += 1;
            }
        }
        

        return overtake_count;
    }
    
    /// <summary>
    /// Ranks the existing best-rank list by highscore_total, highest first, without adding this
    /// player. Pass i swaps in any larger later entry, so position i is final and gets ScoreRank
    /// i+1.
    /// </summary>
    public void SortBestRankScoreList()
    {
        List<FriendData> List = this.m_FriendBestRankList;

        int max_number = List.Count;
        FriendData[] array = new FriendData[max_number];

        
        // Copies references, so ScoreRank is written onto the same FriendData objects that the
        // list held.
        List.CopyTo(array);

        FriendData temp = null;
        for (int i = 0; i < max_number; i++)
        {
            for (int j = i + 1; j < max_number; j++)
            {
                // A later entry with this player's ID also swaps on an equal score, so the player
                // ranks ahead of ties: a friend at 500 followed by the player at 500 makes the
                // player rank 1.
                if (array[j].ID == this.ID)  //-- 유저의 차례가 되면 이동하지 않는다.(as is : >=비교를 하였는데 비교 리스트의 젤 상위에 두기를 원함)
                {
                    if (array[i].highscore_total <= array[j].highscore_total)
                    {
                        temp = array[j];
                        array[j] = array[i];
                        array[i] = temp;
                    }
                }
                else
                {
                    if (array[i].highscore_total < array[j].highscore_total)
                    {
                        temp = array[j];
                        array[j] = array[i];
                        array[i] = temp;
                    }
                }
            }
            array[i].ScoreRank = (i + 1);
            
        }

        // Replaces the list, so a reference taken earlier through FriendBestRankList keeps the old
        // order.
        this.m_FriendBestRankList = new List<FriendData>(array);
    }
    
    /// <summary>
    /// Uses the same ordering as SortFriendScoreList, but by highscore_last_tour. It assigns no
    /// ScoreRank and stores nothing; it only returns the sorted array.
    /// </summary>
    public FriendData[] GetSortFriendLastScoreList()
    {
        List<FriendData> List = GetValidFriendList();
        int max_number = List.Count + 1;    //-- 주인장 데이타를 추가해 준다
        FriendData[] array = new FriendData[max_number];

        for (int i = 0; i < List.Count; ++i)
        {
            array[i] = List[i];
        }
        
        array[max_number - 1] = new FriendData(this); //-- 주인장 데이타를 넣어준다
        
       FriendData temp = null;
       for (int i = 0; i < max_number; i++)
       {
           for (int j = i + 1; j < max_number; j++)
           {
               if (array[j].ID == this.ID)  //-- 유저의 차례가 되면 이동하지 않는다.(as is : >=비교를 하였는데 비교 리스트의 젤 상위에 두기를 원함)
               {
                   if (array[i].highscore_last_tour <= array[j].highscore_last_tour)
                   {
                       temp = array[j];
                       array[j] = array[i];
                       array[i] = temp;
                   }
               }
               else
               {
                   if (array[i].highscore_last_tour < array[j].highscore_last_tour)
                   {
                       temp = array[j];
                       array[j] = array[i];
                       array[i] = temp;
                   }
               }
           }
       }
       
       return array;
    }
    
    /// <summary>
    /// Builds the weekly ranking by highscore_tour, highest first, with the player ahead of ties.
    /// It writes each ScoreRank, sets RankWeek and myDataInFriend from the entry with this player's
    /// ID, and replaces AppFriendScoreList.
    /// </summary>
    public void SortFriendScoreList()
    {
        List<FriendData> List = GetValidFriendList();
        int max_number = List.Count + 1;    //-- 주인장 데이타를 추가해 준다
        FriendData[] array = new FriendData[max_number];

       for (int i = 0; i < List.Count; ++i)
       {
           array[i] = List[i];
       }
        
       array[max_number - 1] = new FriendData(this); //-- 주인장 데이타를 넣어준다
        
       FriendData temp = null;
       for (int i = 0; i < max_number; i++)
       {
           for (int j = i + 1; j < max_number; j++)
           {
               // Example: with scores 300 and 200 and the player's 200 last, at i=1 the player is
               // j and 200 <= 200 swaps. The result is rank 1 at 300, rank 2 the player, rank 3
               // the friend.
               if (array[j].ID == this.ID)  //-- 유저의 차례가 되면 이동하지 않는다.(as is : >=비교를 하였는데 비교 리스트의 젤 상위에 두기를 원함)
               {
                   if (array[i].highscore_tour <= array[j].highscore_tour)
                   {
                       temp = array[j];
                       array[j] = array[i];
                       array[i] = temp;
                   }
               }
               else
               {
                   if (array[i].highscore_tour < array[j].highscore_tour)
                   {
                       temp = array[j];
                       array[j] = array[i];
                       array[i] = temp;
                   }
               }
           }
           array[i].ScoreRank = (i + 1);

           if (array[i].ID == this.ID)
           {
               RankWeek = array[i].ScoreRank;
               myDataInFriend = array[i];
           }
       }

       this.AppFriendScoreList = new List<FriendData>(array);
    }
    
    /// <summary>
    /// When nothing is saved, writes "ID,0" for each AppFriendScoreList entry, including this
    /// player's. It then loads every saved entry and copies the seconds onto matching friends'
    /// GiftResetSec. Saved {"a,30"} with list a, c sets a to 30 and leaves c as it was.
    /// AppFriendScoreList must be sorted first. A duplicate saved ID, an entry without a comma, or
    /// non-numeric seconds throws.
    /// </summary>
    public void InitAppFriendGiftTime()
    {
        m_AppGiftRemainTimeDict.Clear();

        //-- 내부 데이타가 존재하지 않으면 일단 꺼낸 친구들로 디폴트 데이타 생성
        if (DataManager.Inst.ConfigData.LocalSavedGiftTimeKey.Length == 0)
        {
            string[] SaveDataList = new string[AppFriendScoreList.Count];
            for (int i = 0; i < AppFriendScoreList.Count; ++i)
            {
                string SaveData = AppFriendScoreList[i].ID + "," + "0";
                SaveDataList[i] = SaveData;
            }

            DataManager.Inst.ConfigData.LocalSavedGiftTimeKey = SaveDataList;
        }

        string[] DataList = DataManager.Inst.ConfigData.LocalSavedGiftTimeKey;
        for (int i = 0; i < DataList.Length; ++i)
        {
            string[] BoxArray = DataList[i].Split(',');
            m_AppGiftRemainTimeDict.Add(BoxArray[0], BoxArray[1]);
        }
        
        string RemainTime;
        int Count = AppFriendScoreList.Count;
        for (int index = 0; index < Count; ++index)
        {
            if (m_AppGiftRemainTimeDict.TryGetValue(AppFriendScoreList[index].ID, out RemainTime))
            {
                AppFriendScoreList[index].GiftResetSec = int.Parse(RemainTime);
            }
        }
    }

    
    /// <summary>
    /// Rewrites every saved gift entry from the current AppFriendScoreList, using _GiftResetSec for
    /// _friendID and each other friend's GiftResetSec, then reloads the dictionary. List a(30),
    /// b(0) with ("b", 600) saves {"a,30", "b,600"}. Saved IDs no longer in the list are dropped,
    /// and b's own GiftResetSec stays unchanged.
    /// </summary>
    public void InitAppFriendGiftTimeByFriend(string _friendID, int _GiftResetSec)
    {
        m_AppGiftRemainTimeDict.Clear();

        string[] SaveDataList = new string[AppFriendScoreList.Count];
        for (int i = 0; i < AppFriendScoreList.Count; ++i)
        {
            if(_friendID == AppFriendScoreList[i].ID)
            {
                string SaveData = AppFriendScoreList[i].ID + "," + _GiftResetSec.ToString();
                SaveDataList[i] = SaveData;
            }
            else
            {
                string SaveData = AppFriendScoreList[i].ID + "," + AppFriendScoreList[i].GiftResetSec.ToString();
                SaveDataList[i] = SaveData;
            }
        }

        DataManager.Inst.ConfigData.LocalSavedGiftTimeKey = SaveDataList;

        string[] DataList = DataManager.Inst.ConfigData.LocalSavedGiftTimeKey;
        for (int i = 0; i < DataList.Length; ++i)
        {
            string[] BoxArray = DataList[i].Split(',');
            m_AppGiftRemainTimeDict.Add(BoxArray[0], BoxArray[1]);
        }
    }

    
    
    /// <summary>
    /// Invite counterpart of InitAppFriendGiftTime over FriendList: it writes "ID,0" entries when
    /// nothing is saved, loads the saved entries and sets the matching InviteResetSec values.
    /// </summary>
    public void InitInviteTime()
    {
        m_InviteRemainTimeDict.Clear();

        //-- 내부 데이타가 존재하지 않으면 일단 꺼낸 친구들로 디폴트 데이타 생성
        if (DataManager.Inst.ConfigData.LocalSavedInviteTimeKey.Length == 0)
        {
            // The array is sized by FriendDict.Count but filled from FriendList by index, so
            // FriendList must have at least that many entries.
            string[] SaveDataList = new string[FriendDict.Count];
            for (int i = 0; i < FriendDict.Count; ++i)
            {
                string SaveData = FriendList[i].ID + "," + "0";
                SaveDataList[i] = SaveData;
            }

            DataManager.Inst.ConfigData.LocalSavedInviteTimeKey = SaveDataList;
        }

        string[] DataList = DataManager.Inst.ConfigData.LocalSavedInviteTimeKey;
        for (int i = 0; i < DataList.Length; ++i)
        {
            string[] BoxArray = DataList[i].Split(',');
            m_InviteRemainTimeDict.Add(BoxArray[0], BoxArray[1]);
        }
        
        
        string RemainTime;
        int Count = FriendList.Count;
        for (int index = 0; index < Count; ++index)
        {
            if (m_InviteRemainTimeDict.TryGetValue(FriendList[index].ID, out RemainTime))
            {
                FriendList[index].InviteResetSec = int.Parse(RemainTime);
            }
        }
    }
    
    /// <summary>
    /// Invite counterpart of InitAppFriendGiftTimeByFriend: it rewrites all saved invite entries
    /// from FriendList, with _InviteResetSec for _friendID, and leaves that friend's InviteResetSec
    /// unchanged.
    /// </summary>
    public void InitInviteTimeFromFriend(string _friendID, int _InviteResetSec)
    {
        m_InviteRemainTimeDict.Clear();

        string[] SaveDataList = new string[FriendList.Count];
        for (int i = 0; i < FriendList.Count; ++i)
        {
            if(_friendID == FriendList[i].ID)
            {
                string SaveData = FriendList[i].ID + "," + _InviteResetSec.ToString();
                SaveDataList[i] = SaveData;
            }
            else
            {
                string SaveData = FriendList[i].ID + "," + FriendList[i].InviteResetSec.ToString();
                SaveDataList[i] = SaveData;
            }

        }

        DataManager.Inst.ConfigData.LocalSavedInviteTimeKey = SaveDataList;

        string[] DataList = DataManager.Inst.ConfigData.LocalSavedInviteTimeKey;
        for (int i = 0; i < DataList.Length; ++i)
        {
            string[] BoxArray = DataList[i].Split(',');
            m_InviteRemainTimeDict.Add(BoxArray[0], BoxArray[1]);
        }
    }

    /// <summary>
    /// Orders friends by trimmed NickName, ascending, with the culture-sensitive string.CompareTo,
    /// then replaces m_FriendList with a new list. A null NickName throws.
    /// </summary>
    public void SortFriendInviteList()
    {
        List<FriendData> List = this.m_FriendList;

        int max_number = List.Count;
        FriendData[] array = new FriendData[max_number];

        for (int i = 0; i < List.Count; ++i)
            array[i] = List[i];

        FriendData temp = null;
        for (int i = 0; i < max_number; i++)
        {
            for (int j = i + 1; j < max_number; j++)
            {
                if (array[i].NickName.Trim().CompareTo(array[j].NickName.Trim()) > 0)
                {
                    temp = array[j];
                    array[j] = array[i];
                    array[i] = temp;
                }
            }
        }

        this.m_FriendList = new List<FriendData>(array);
    }
    
    /// <summary>
    /// Returns a new list of the AppFriendList entries whose Unregisterd flag is false, in their
    /// original order. The sorts work on this copy, so AppFriendList keeps its order.
    /// </summary>
    private List<FriendData> GetValidFriendList()
    {
        List<FriendData> retArray = new List<FriendData>();

        foreach (FriendData data in this.AppFriendList)
        {
            if (data.Unregisterd == false)
                retArray.Add(data);
        }

        return retArray;
    }
    
    /// <summary>
    /// Logistic curve 500 / (1 + (500/15 - 1) * 10^(-0.07 * (level - 1))). Level 1 gives exactly
    /// 15, level 2 rounds to 18, level 22 to 239 and level 23 to 259, and the values approach 500.
    /// </summary>
    private int GetExpForNextLevel(int level)
    {
        var max    = 500f;
        var base1  = 15f;
        var log10  = Mathf.Log10(max / base1 - 1);
        var weight = 0.07f;
        return Mathf.RoundToInt(max / (1 + Mathf.Pow(10f, log10 - weight * (level - 1))));
    }
}
