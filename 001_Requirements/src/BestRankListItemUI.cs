/*
 * Fills one row of a best-score ranking list from a FriendData record. m_FriendData and m_IsMyRank
 * must be assigned before Init runs. FindGameObjects finds the child objects by name, and
 * SetListItemUI then takes their UISprite and UILabel components and writes the rank, score,
 * character sprite, rank icon and row background. The rank text is written first, and SetRankIcon
 * clears it again when a rank icon takes its place.
 */
using UnityEngine;

public class BestRankListItemUI : ListItemBase
{
    private const string KAKAO_MESSAGE_BLOCKED = "카카오톡에서 메시지 수신 거부 상태입니다.\n메세지를 수신하려면 카카오톡에서 메시지 수신 허용 상태로 설정해 주세요.";
    private const string CONFIRM_BLOCK_MESSAGE = "메시지를 차단 하시겠습니까?\n" + "카카오 메시지가 차단되고 게임 선물 및 하트 점수를 받을 수 없습니다.";
    private const string ALERT_BLOCK_MESSAGE = "메시지를 차단하였습니다.";
    private const string ALERT_UNBLOCK_MESSAGE = "메시지 수신 거부를 해제하였습니다.";
    private const string NO_SCORE_TEXT = "NO SCORE";

    public MainMenuScene m_MainMenuScene;

    public FriendData m_FriendData;
    
    public bool m_IsMyRank;

    private GameObject m_BarBGSpriteObj;

    private GameObject m_ImageObj;
    private GameObject m_RankObj;
    private GameObject m_RankIconObj;
    private GameObject m_ScoreObj;
    private GameObject m_CharImageObj;

    private UISprite m_CharImage;
    private UILabel m_RankText;
    private UISprite m_RankSprite;
    private UILabel m_NickNameText;
    private UILabel m_ScoreText;
    private UISprite m_ImageBG;
    
    private GameObject m_ListEntryObj;
    
    public UIColliderClipper m_ColliderClipper;
    

    /// <summary>
    /// The order matters because SetListItemUI reads every GameObject field that FindGameObjects
    /// fills, so swapping the two calls would dereference null fields.
    /// </summary>
    public override void Init()
    {
        FindGameObjects();
        SetListItemUI();
    }

    void Update()
    { 
        
    }

    void OnEnable()
    {
    }
   
    /// <summary>
    /// The player's own row gets a yellow cell and every other row a blue one. Call this again
    /// after changing m_IsMyRank, because nothing else refreshes the background.
    /// </summary>
    public void UpdateButtonState()
    {            
        if (m_IsMyRank)
        {
            m_ImageBG.spriteName = "Common_img_cell_yellow";            
        }
        else
        {
            m_ImageBG.spriteName = "Common_img_cell_blue";            
        }
    }

    /// <summary>
    /// The rank, icon, score and character objects sit under ListEntry, while the background sprite
    /// hangs directly off the item root. A missing child makes FindChild return null, and the
    /// .gameObject access then throws.
    /// </summary>
    protected override void FindGameObjects()
    {
        m_ListEntryObj = gameObject.transform.FindChild("ListEntry").gameObject;
        m_BarBGSpriteObj = gameObject.transform.FindChild("BGSprite").gameObject;
        
        m_RankObj = m_ListEntryObj.transform.FindChild("labelRank").gameObject;
        m_RankIconObj = m_ListEntryObj.transform.FindChild("RankSprite").gameObject;
        m_ScoreObj = m_ListEntryObj.transform.FindChild("labelScore").gameObject;
        m_CharImageObj = m_ListEntryObj.transform.FindChild("CharImage").gameObject;
    }

    private void SetListItemUI()
    {   
        // Each call adds another UIColliderClipper component, pointed at ListEntry, so running
        // Init twice leaves two of them.
        m_ColliderClipper = gameObject.AddComponent<UIColliderClipper>();
        m_ColliderClipper.Container = m_ListEntryObj.transform;
        m_ColliderClipper.Init();

        m_ImageBG = m_BarBGSpriteObj.GetComponent<UISprite>();
        m_CharImage = m_CharImageObj.GetComponent<UISprite>();

        m_RankText = m_RankObj.GetComponent<UILabel>();
        m_RankSprite = m_RankIconObj.GetComponent<UISprite>();
        m_ScoreText = m_ScoreObj.GetComponent<UILabel>();
        
        

        m_RankText.text = m_FriendData.ScoreRank.ToString();

        // A score of zero or below hides the character image and prints 0. Only positive scores
        // show the number and the character.
        if (m_FriendData.highscore_total <= 0)
        {
            m_CharImageObj.SetActive(false);
            m_ScoreText.text = "0";
        }
        else
        {
            m_CharImageObj.SetActive(true); 
            m_ScoreText.text = m_FriendData.highscore_total.ToString();
        }

        SetCharacterIcon();
        SetRankIcon();
        UpdateButtonState();

        
    }

    private void SetCharacterIcon()
    {
        // Starts from the Character00 sprite and switches to the CharIcon name that matches
        // highscore_total_cid. An id with no CharIcon member casts to a name that is just the
        // number, matches nothing, and keeps the default.
        m_CharImage.spriteName = CharIcon.Main_Img_Character00.ToString();
        System.Array charLevelList = System.Enum.GetValues(typeof(CharIcon));
        for (int i = 0; i < charLevelList.Length; i++)
        {
            if (((CharIcon)m_FriendData.highscore_total_cid).ToString() == charLevelList.GetValue(i).ToString())
            {
                m_CharImage.spriteName = charLevelList.GetValue(i).ToString();
                break;
            }
        }

        // 캐릭터는 Pixel Perfect으로 표시.
        m_CharImage.MakePixelPerfect();
    }

    private void SetRankIcon()
    {
        // Ranks below 4 replace the text with a sprite named after the RankIcon member, e.g. rank
        // 2 uses ((RankIcon)2).ToString(). Rank 4 and above keep the numeric label and hide the
        // icon.
        if (m_FriendData.ScoreRank < 4)
        {
            m_RankText.text = string.Empty;
            m_RankIconObj.SetActive(true);
            m_RankSprite.spriteName = ((RankIcon)m_FriendData.ScoreRank).ToString();
        }
        else
        {
            m_RankIconObj.SetActive(false);
        }
    }
}
