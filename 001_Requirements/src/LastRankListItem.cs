/*
 * Shows one row of the previous tournament's ranking: nickname, last-tournament score and
 * character, profile picture, and the rank position. Init caches the child widgets, then
 * SetListItemUI fills them from m_FriendData and m_rank, which must both be set first. A separate
 * rank label with its background and decorations is hidden when no last rank exists, when the
 * setup disables it, or when there is no score.
 */
using UnityEngine;
using System.Collections;

public class LastRankListItem : ListItemBase
{
	public FriendData	m_FriendData;

	GameObject			m_RankObj;
	GameObject			m_RankIconObj;
	GameObject			m_NickNameObj;
	GameObject			m_ScoreObj;
	GameObject			m_UserImageObj;
	GameObject			m_CharImageObj;

	private GameObject m_ListEntryObj;
	GameObject		m_ImageObj;
	
	GameObject		m_BarBGSpriteObj;


    GameObject      m_labelRankTextObj;
	GameObject		m_labelRankTextBGObj;
	GameObject		m_labelRankTextDecoObj;
	GameObject		m_labelRankTextDecoObj2;

	UILabel		    m_RankText;
	UISprite	    m_RankSprite;
	UILabel		    m_NickNameText;
	UILabel		    m_ScoreText;
	UISprite		m_ImageBG;
	UISprite		m_GiftButtonBG;
	public UITexture  m_UserImage;
	UISprite		m_CharImage;
	UITexture		m_ImageSprite;
	UILabel          m_labelRankText;
	/// <summary>
	/// Position shown by SetRankIcon, assigned from outside; it overrides the ScoreRank text
	/// written in SetListItemUI.
	/// </summary>
	public	int		m_rank;

	public override void Init()
	{
		FindGameObjects();
		SetListItemUI();
	}

	protected override void FindGameObjects()
	{
		m_ListEntryObj  = this.gameObject.transform.FindChild("ListEntry").gameObject;
		m_BarBGSpriteObj = this.gameObject.transform.FindChild("BGSprite").gameObject;
		m_ImageObj  = m_ListEntryObj.transform.FindChild("UserImage").gameObject;
		m_NickNameObj  = m_ListEntryObj.transform.FindChild("NickName").gameObject;
		m_RankObj  = m_ListEntryObj.transform.FindChild("labelRank").gameObject; 
		m_RankIconObj  = m_ListEntryObj.transform.FindChild("RankSprite").gameObject;
		m_labelRankTextBGObj  = m_ListEntryObj.transform.FindChild("labelRankTextBG").gameObject;
        m_labelRankTextDecoObj = m_ListEntryObj.transform.FindChild("labelRankTextDeco").gameObject;
        m_labelRankTextDecoObj2 = m_ListEntryObj.transform.FindChild("labelRankTextDeco2").gameObject;
		m_labelRankTextObj = m_ListEntryObj.transform.FindChild("labelRankText").gameObject;
		m_CharImageObj = m_ListEntryObj.transform.FindChild("CharImage").gameObject;
		m_ScoreObj = m_ListEntryObj.transform.FindChild("labelScore").gameObject;
		m_ScoreText     = m_ScoreObj.GetComponent<UILabel>();
		m_ImageSprite		= m_ImageObj.GetComponent<UITexture>();
		m_NickNameText	    = m_NickNameObj.GetComponent<UILabel>();
		m_ImageBG		= m_BarBGSpriteObj.GetComponent<UISprite>();
		m_RankText	    = m_RankObj.GetComponent<UILabel>();
		m_RankSprite    = m_RankIconObj.GetComponent<UISprite>();
		m_CharImage     = m_CharImageObj.GetComponent<UISprite>();
		m_labelRankText = m_labelRankTextObj.GetComponent<UILabel>();
	}
	
    void HideRankInfo()
    {
        m_labelRankTextBGObj.SetActive(false);
        m_labelRankTextDecoObj.SetActive(false);
        m_labelRankTextDecoObj2.SetActive(false);
        m_labelRankText.text = string.Empty;
    }
    /// <summary>
    /// The three checks below can each call HideRankInfo; hiding happens if any one of them
    /// applies, and none of them shows the widgets again.
    /// </summary>
    void SetListItemUI()
    {
		m_NickNameText.text = m_FriendData.NickName;     
		m_RankText.text		= m_FriendData.ScoreRank.ToString();
		m_ScoreText.text	= m_FriendData.highscore_last_tour.ToString();

        // A last rank of zero or less means none was recorded, so the rank decoration is hidden.
        if (m_FriendData.LastScoreRank > 0)
        {
            m_labelRankText.text = m_FriendData.LastScoreRank.ToString();
        }
        else
        {
            HideRankInfo();
        }

      
        // A setup value of zero or less turns the rank decoration off for every row.
        if (DataManager.Inst.PlayerData.setup_data.top_rank_enabled <= 0)
            HideRankInfo();

        // Without a last-tournament score, the character image is hidden along with the rank
        // decoration.
        if (m_FriendData.highscore_last_tour <= 0)
        {
            Debug.Log("m_FriendData.highscore_last_tour :" + m_FriendData.highscore_last_tour);
            m_CharImageObj.SetActive(false);
            HideRankInfo();
        }
        else
        {
            m_CharImageObj.SetActive(true);
        }

        // The player's own row is told apart from the others by comparing IDs, not by a flag.
        if (m_FriendData.ID == DataManager.Inst.PlayerData.ID)
        {
            m_ImageBG.spriteName = "Common_btn_yellow";
        }
        else
        {
            m_ImageBG.spriteName = "Common_btn_sky";
        }
        
        SetCharacterIcon();
        SetProfileImage();
        SetRankIcon();
	}
	
	/// <summary>
	/// Same name matching as the friend row but with the last-tournament character id; an undefined
	/// id keeps the Character00 default.
	/// </summary>
	void  SetCharacterIcon()
	{
		m_CharImage.spriteName = CharIcon.Main_Img_Character00.ToString();
		
		System.Array charIconArray = System.Enum.GetValues( typeof(CharIcon) );
		
		for (int i = 0; i < charIconArray.Length; i++) 
		{
			if( ((CharIcon)m_FriendData.highscore_last_tour_cid).ToString() == charIconArray.GetValue(i).ToString() )
			{
				m_CharImage.spriteName = charIconArray.GetValue(i).ToString();
				break;
			}
		}
		m_CharImage.MakePixelPerfect();
	}
	
	
	/// <summary>
	/// Reuses a cached picture; otherwise it downloads from the URL when one exists.
	/// </summary>
	void SetProfileImage()
	{
		if( m_FriendData.Picture == null )
		{
			if( m_FriendData.PictureUrl == null || m_FriendData.PictureUrl.Length == 0 )
				return;

			StartCoroutine( LoadProfileImage() );
		}
		else
		{
			if( m_ImageSprite.mainTexture != m_FriendData.Picture )
				m_ImageSprite.mainTexture = m_FriendData.Picture;

		}
	}

	IEnumerator LoadProfileImage() 
	{
		WWW www = new WWW( m_FriendData.PictureUrl );
		yield return www;
		
		if( www.isDone && www.error == null ) 
		{
			m_FriendData.LoadProfileImage( m_ImageSprite, www, false );
		}
		www.Dispose();
	}
	
	
	/// <summary>
	/// m_rank 0 hides both rank displays; 1 to 3 show the RankIcon sprite for that value; any other
	/// value, e.g. 7 or -2, is printed as text.
	/// </summary>
	void SetRankIcon()
	{    
		if( m_rank == 0 )
		{
			m_RankIconObj.SetActive( false );
			m_RankText.text = string.Empty;
			return;
		}
		
		if( m_rank > 0 && m_rank < 4 )
		{
			m_RankText.text = string.Empty;
			m_RankIconObj.SetActive( true );
			m_RankSprite.spriteName = ((RankIcon)m_rank).ToString();
		}
		else
		{
			m_RankText.text = m_rank.ToString();
			m_RankIconObj.SetActive( false );
		}
	}
	
	/// <summary>
	/// Left empty on purpose: this list needs no reaction to growth.
	/// </summary>
	public override void ListCountincreased ()
	{
	}
}
