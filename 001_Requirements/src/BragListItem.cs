/*
 * Shows one friend in the brag list with nickname, rank and profile picture, plus a button that
 * opens a gift-send popup. Init expects m_FriendData and m_BragPopup to be set first.
 * FindGameObjects resolves the children and their components, and SetListItemUI then fills the
 * text, wires the button, applies the block state and sets up the picture. The picture comes from
 * FriendData.Picture when present and otherwise from a coroutine download of PictureUrl; OnEnable
 * repeats this whenever the item becomes active again.
 */
using UnityEngine;
using System.Collections;

public class BragListItem : ListItemBase
{
    private const string TIME_FORMAT_DAY = "{0:0}일 {1:00}시간";
    private const string TIME_FORMAT_HOUR = "{0:00}시간 {1:00}분";
    private const string TIME_FORMAT_MINUTE = "{0:00}분 {1:00}초";


    public BragPopup m_BragPopup;
    
    public FriendData m_FriendData;  

    public UIColliderClipper m_ColliderClipper;

    private GameObject m_BragButtonObj;
    private UISlicedSprite m_BragButton;
    private GameObject m_RankObj;
    private GameObject m_RankIconObj;
    private GameObject m_ListEntryObj;
    private GameObject m_ImageObj;
    private GameObject m_NickNameObj;
    
    private UITexture m_ImageSprite;
    
    private UILabel m_NickNameText;
    
    
    private UILabel m_RankText;
    private UISprite m_RankSprite;

    public override void Init()
    {
        FindGameObjects();
        SetListItemUI();
     
    }

    protected override void FindGameObjects()
    {
        m_ListEntryObj = gameObject.transform.FindChild("ListEntry").gameObject;
        m_BragButtonObj = m_ListEntryObj.transform.FindChild("ButtonBrag").gameObject;
        m_ImageObj = m_ListEntryObj.transform.FindChild("UserImage").gameObject;
        m_NickNameObj = m_ListEntryObj.transform.FindChild("NickName").gameObject;
        // Unlike the other entries, the rank label and rank icon are looked up on the item root
        // rather than under ListEntry.
        m_RankObj = gameObject.transform.FindChild("labelRank").gameObject;
        m_RankIconObj = gameObject.transform.FindChild("RankSprite").gameObject;

        m_RankText = m_RankObj.GetComponent<UILabel>();
        m_RankSprite = m_RankIconObj.GetComponent<UISprite>();
        
        m_ImageSprite = m_ImageObj.GetComponent<UITexture>();
        m_NickNameText = m_NickNameObj.GetComponent<UILabel>();
        
        m_RankText = m_RankObj.GetComponent<UILabel>();
        m_RankSprite = m_RankIconObj.GetComponent<UISprite>();
        m_BragButton = m_BragButtonObj.transform.FindChild("BragSprite").GetComponent<UISlicedSprite>();
    }

    /// <summary>
    /// Passes the list-growth notice straight to the owning BragPopup, so m_BragPopup must be set
    /// before the list calls this.
    /// </summary>
    public override void ListCountincreased()
    {
        m_BragPopup.SetListCountincreased();
    }

    void OnEnable()
    {   
        // OnEnable can fire before Init has filled these fields, which is why both are checked for
        // null.
        if(m_FriendData != null && m_ImageSprite != null)
        {            
            SetProfileImage();
        }
    }
    
    private void SetRankIcon()
    {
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
    
    void OnBragBtnClick(GameObject go)
    {
        // ShowPopup only queues the popup, and PopupManager calls its LoadPopup on a later Update,
        // so the fields assigned here are in place before it loads. Rank-up and score-up both give
        // a heart reward and differ only in message type. Any other end state logs an error and
        // leaves the popup's message and reward type at its defaults.
        GiftSendPopup popup = Global.Inst.PopupMgr.ShowPopup(PopupType.GiftSend) as GiftSendPopup;
        popup.m_FriendData = m_FriendData;
        popup.m_BragListItem = this;

        if (MainGame.instance.curEndScoreState == EndScoreState.ES_RANKUP)
        {
            popup.m_MessageType = messageType.BRAG_RANK;
            popup.m_RewardGiftType = RewardGiftType.Heart;
        }
        else if (MainGame.instance.curEndScoreState == EndScoreState.ES_SCOREUP)
        {
            popup.m_MessageType = messageType.BRAG_SCORE;
            popup.m_RewardGiftType = RewardGiftType.Heart;
        }
        else
        {
            Debug.LogError("Not set ENd Score State");
        }
    }

    /// <summary>
    /// Blocked friends get the letter sprite and a disabled collider; everyone else gets the
    /// send-heart sprite and an active collider. The player's own row is checked last, so it always
    /// ends up disabled with the letter sprite, whatever isBlock says.
    /// </summary>
    public void SetBlockState(bool isBlock)
    {
        if( isBlock == true )
        {
            m_BragButtonObj.collider.enabled = false;
            m_BragButton.spriteName          = "Main_toggle_letterg";
            m_BragButton.MakePixelPerfect();
        }
        else
        {
            m_BragButtonObj.collider.enabled = true;
            m_BragButton.spriteName          = "Main_toggle_sendheart";
            m_BragButton.MakePixelPerfect();
        }

        
        if (m_FriendData.ID == DataManager.Inst.PlayerData.ID)
        {
            m_BragButtonObj.collider.enabled = false;
            m_BragButton.spriteName = "Main_toggle_letterg";
            m_BragButton.MakePixelPerfect();
        }
    }
    

    private void SetListItemUI()
    {   
        m_ColliderClipper = gameObject.AddComponent<UIColliderClipper>();
        m_ColliderClipper.Container = m_ListEntryObj.transform;
        m_ColliderClipper.Init();

        m_NickNameText.text = m_FriendData.NickName;
        m_RankText.text = m_FriendData.ScoreRank.ToString();
        // The handler is attached with +=, so every Init call adds one more click handler.
        UIEventListener.Get(m_BragButtonObj).onClick += OnBragBtnClick;

        if( m_FriendData.MsgBlocked == true )
        {
            SetBlockState(true);
        }
        else
        {
            SetBlockState(false);
        }

        SetProfileImage();
        SetRankIcon();        
    }

    private void SetProfileImage()
    {
        // With no cached Picture, a null or empty PictureUrl leaves the texture unchanged. A
        // Picture that is already on the texture is not assigned again.
        if (m_FriendData.Picture == null)
        {
            if(m_FriendData.PictureUrl == null || m_FriendData.PictureUrl.Length == 0)
            {
                return;
            }
            else
            {
                StartCoroutine(LoadProfileImage());
            }
        }
        else
        {
            if(!(m_ImageSprite.mainTexture == m_FriendData.Picture))
            {
                m_ImageSprite.mainTexture = m_FriendData.Picture;
            }
        }
    }

    private IEnumerator LoadProfileImage()
    {
        WWW www = new WWW(m_FriendData.PictureUrl);
        yield return www;
        // Only a finished request with no error is passed to FriendData. The WWW is disposed
        // either way.
        if (www.isDone && (www.error == null))
        {
            m_FriendData.LoadProfileImage(m_ImageSprite, www, false);
        }
        www.Dispose();
    }
}
