/*
 * Draws one row of a friend ranking list and runs its heart-gift button. After Init caches the
 * row's child widgets, SetListItemUI fills in rank, nickname, best score, character icon and
 * profile picture, then sets the gift button from the block flag and the gift cooldown. On a
 * friend's row a click opens the gift popup. On the player's own row the same button switches
 * message blocking: it flips the local flags first, asks the server, and on failure flips them
 * back.
 */
using UnityEngine;
using System.Collections;
using System;
using Ionic.BZip2;

public class FriendListItemUI : ListItemBase
{
	const string KAKAO_MESSAGE_BLOCKED = "카카오톡에서 메시지 수신 거부 상태입니다.\n메세지를 수신하려면 카카오톡에서 메시지 수신 허용 상태로 설정해 주세요.";
	const string CONFIRM_BLOCK_MESSAGE = "친구가 보내는 메시지와 하트선물을 받지 않으시겠어요?";
	const string ALERT_BLOCK_MESSAGE = "메시지를 차단하였습니다.";
	const string ALERT_UNBLOCK_MESSAGE = "메시지 수신 거부를 해제하였습니다.";
	const string NO_SCORE_TEXT = "NO SCORE";

	/// <summary>
	/// Friend record for this row, assigned from outside before SetListItemUI; on the player's own
	/// row its MsgBlocked flag is flipped together with PlayerData.MsgBlocked.
	/// </summary>
	public FriendData	m_FriendData;
	/// <summary>
	/// True on the local player's own row; the gift button then becomes a block toggle instead of a
	/// gift sender.
	/// </summary>
	public bool			m_IsMyRank = false;

	GameObject			m_BarBGSpriteObj;
	GameObject			m_GiftButtonObj;
	GameObject			m_GiftButtonBGObj;
	GameObject			m_RankObj;
	GameObject			m_RankIconObj;
	GameObject			m_NickNameObj;
	GameObject			m_ScoreObj;
	GameObject			m_UserImageObj;
	GameObject			m_CharImageObj;

	UIButton			m_GiftButton;
	UILabel		        m_RankText;
	UISprite	        m_RankSprite;
	UILabel		        m_NickNameText;
	UILabel		        m_ScoreText;
	UISprite			m_ImageBG;
	UISprite			m_GiftButtonBG;
	public UITexture    m_UserImage;
	UISprite			m_CharImage;
	UILabel				m_TimeText;
	public	UIColliderClipper m_ColliderClipper;

	private GameObject m_ListEntryObj;

	/// <summary>
	/// Must run before SetListItemUI or UpdateButtonState, because both use the components cached
	/// by FindGameObjects.
	/// </summary>
	public override void Init()
	{
		FindGameObjects();
	}

	/// <summary>
	/// Repaints only the background and gift button, with the same branching as the second half of
	/// SetListItemUI, so flag or cooldown changes show without rebuilding the labels. The own-row
	/// branch never touches the collider, so that row stays clickable as a toggle.
	/// </summary>
	public void UpdateButtonState()
	{
		if( m_IsMyRank )
		{
			m_ImageBG.spriteName = "Common_img_cell_yellow";

			if( m_FriendData.MsgBlocked )
			{
				m_GiftButtonBG.spriteName = "Main_toggle_heartoff";
				m_ImageBG.MakePixelPerfect();
			}
			else
			{
				m_GiftButtonBG.spriteName = "Main_toggle_hearton";
				m_ImageBG.MakePixelPerfect();
			}
		}
		else
		{
			m_ImageBG.spriteName = "Common_img_cell_blue";
			m_ImageBG.MakePixelPerfect();

			if( m_FriendData.MsgBlocked )
			{
				m_GiftButtonBG.spriteName = "Main_toggle_banheart";
				m_GiftButtonBG.MakePixelPerfect();
				m_GiftButtonObj.collider.enabled = false;
			}
			else
			{
				// Cooldown check on server-time seconds: with now 1000, GiftResetSec 900 and an
				// interval of 200, 1000 <= 1100 holds, so the cooldown sprite shows and clicks are
				// off; from 1101 on the send sprite returns.
				if( Global.Inst.ConvertToGameServerUnixTimestamp( DateTime.Now ) <= m_FriendData.GiftResetSec + DataManager.Inst.PlayerData.setup_data.m_message_interval_time )
				{
					m_GiftButtonBG.spriteName = "Main_toggle_cooltime";
					m_GiftButtonBG.MakePixelPerfect();
					m_GiftButtonObj.collider.enabled = false;
				}
				else
				{
					m_GiftButtonBG.spriteName = "Main_toggle_sendheart";
					m_GiftButtonBG.MakePixelPerfect();
					m_GiftButtonObj.collider.enabled = true;

				}
			}			
		}
	}

	protected override void FindGameObjects()
	{
		// FindChild returns null for a missing path, and .gameObject on null then throws, so the
		// prefab must contain every one of these children.
		m_ListEntryObj  = this.gameObject.transform.FindChild("ListEntry").gameObject;
		m_BarBGSpriteObj = this.gameObject.transform.FindChild("BGSprite").gameObject;
		m_GiftButtonObj = m_ListEntryObj.transform.FindChild("GiftButton").gameObject;
		m_GiftButtonBGObj = m_ListEntryObj.transform.FindChild("GiftButton/Background").gameObject;
		m_RankObj  = m_ListEntryObj.transform.FindChild("labelRank").gameObject;
		m_RankIconObj  = m_ListEntryObj.transform.FindChild("RankSprite").gameObject;
		m_NickNameObj  = m_ListEntryObj.transform.FindChild("labelNickName").gameObject;
		m_ScoreObj = m_ListEntryObj.transform.FindChild("labelScore").gameObject;
		m_UserImageObj = m_ListEntryObj.transform.FindChild("UserImage").gameObject;
		m_CharImageObj = m_ListEntryObj.transform.FindChild("CharImage").gameObject;
		
		// Adds a new clipper on each call, so FindGameObjects is meant to run once per row.
		m_ColliderClipper = this.gameObject.AddComponent<UIColliderClipper>();
		m_ColliderClipper.Container = m_ListEntryObj.transform;
		m_ColliderClipper.Init();
		
		m_ImageBG		= m_BarBGSpriteObj.GetComponent<UISprite>();
		m_GiftButtonBG  = m_GiftButtonBGObj.GetComponent<UISprite>();
		m_GiftButton	= m_GiftButtonObj.GetComponent<UIButton>();
		m_RankText	    = m_RankObj.GetComponent<UILabel>();
		m_RankSprite    = m_RankIconObj.GetComponent<UISprite>();
		m_NickNameText	    = m_NickNameObj.GetComponent<UILabel>();
		m_ScoreText     = m_ScoreObj.GetComponent<UILabel>();
		m_UserImage     = m_UserImageObj.GetComponent<UITexture>();
		m_CharImage     = m_CharImageObj.GetComponent<UISprite>();

		if( m_GiftButtonObj != null )
		{
			// Subscribes with +=, so a second call would open the popup twice per click.
			UIEventListener.Get( m_GiftButtonObj ).onClick += OnGiftButtonClick;
		}
	}
	
	/// <summary>
	/// Needs m_FriendData and m_IsMyRank set first; it can run again to refresh a reused row.
	/// </summary>
	public void SetListItemUI() 
	{
		m_RankText.text		= m_FriendData.ScoreRank.ToString();
		m_NickNameText.text = m_FriendData.NickName;

		// A score of zero or less hides the character image and shows "0" in place of the stored
		// value.
		if( m_FriendData.highscore_tour <= 0 )
		{
			m_CharImageObj.SetActive( false );
			m_ScoreText.text		= "0";
		}
		else
		{
			m_CharImageObj.SetActive( true );
			m_ScoreText.text = m_FriendData.highscore_tour.ToString();
		}

		SetCharacterIcon();
		SetRankIcon();
		SetProfileImage();

		if( m_IsMyRank )
		{
			m_ImageBG.spriteName = "Common_img_cell_yellow";
			
			if( m_FriendData.MsgBlocked )
			{
				m_GiftButtonBG.spriteName = "Main_toggle_heartoff";
				m_ImageBG.MakePixelPerfect();
			}
			else
			{
				m_GiftButtonBG.spriteName = "Main_toggle_hearton";
				m_ImageBG.MakePixelPerfect();
			}
		}
		else
		{
			m_ImageBG.spriteName = "Common_img_cell_blue";
			m_ImageBG.MakePixelPerfect();
			
			if( m_FriendData.MsgBlocked )
			{
				m_GiftButtonBG.spriteName = "Main_toggle_banheart";
				m_GiftButtonBG.MakePixelPerfect();
				m_GiftButtonObj.collider.enabled = false;
			}
			else
			{
				if( Global.Inst.ConvertToGameServerUnixTimestamp( DateTime.Now ) <= m_FriendData.GiftResetSec + DataManager.Inst.PlayerData.setup_data.m_message_interval_time )
				{
					m_GiftButtonBG.spriteName = "Main_toggle_cooltime";
					m_GiftButtonBG.MakePixelPerfect();
					m_GiftButtonObj.collider.enabled = false;
				}
				else
				{
					m_GiftButtonBG.spriteName = "Main_toggle_sendheart";
					m_GiftButtonBG.MakePixelPerfect();
					m_GiftButtonObj.collider.enabled = true;
					
				}
			}			
		}

		// Only a value of exactly 1 shows the button; any other value hides it, whatever state was
		// set above.
		if(DataManager.Inst.PlayerData.login_data.use_gift == 1)
			m_GiftButtonObj.SetActive(true);
		else
			m_GiftButtonObj.SetActive(false);

	}

	/// <summary>
	/// A friend who has blocked messages gets no popup, which backs up the disabled collider.
	/// </summary>
	void OnGiftButtonClick( GameObject go )
	{
		if( m_IsMyRank == true )
		{
			SetMyBlockState();
		}
		else
		{
			if( m_FriendData.MsgBlocked == false )
			{
				SendGift( m_FriendData, this );
			}
		}
	}

	/// <summary>
	/// Passes the friend and this row to the popup, so the popup can refer back to the row after
	/// sending.
	/// </summary>
	public void SendGift(FriendData friendData, FriendListItemUI friendItemUI )
	{
		GiftSendPopup popup = Global.Inst.PopupMgr.ShowPopup( PopupType.GiftSend ) as GiftSendPopup;
		popup.m_FriendData = friendData;
		popup.m_FriendItemUI = friendItemUI;
		popup.m_MessageType = messageType.SEND_GIFT;
		popup.m_RewardGiftType = RewardGiftType.Heart;
	}


	/// <summary>
	/// Casts the character id to CharIcon and compares its name with each enum name. An id with no
	/// defined member turns into its digits, e.g. "999", matches no name, and keeps the Character00
	/// default.
	/// </summary>
	void  SetCharacterIcon()
	{
		m_CharImage.spriteName = CharIcon.Main_Img_Character00.ToString();
		
		Array charIconArray = Enum.GetValues( typeof(CharIcon) );
		
		for (int i = 0; i < charIconArray.Length; i++) 
		{
			if( ((CharIcon)m_FriendData.highscore_tour_cid).ToString() == charIconArray.GetValue(i).ToString() )
			{
				m_CharImage.spriteName = charIconArray.GetValue(i).ToString();
				break;
			}
		}
		m_CharImage.MakePixelPerfect();
	}
	
	
	void SetRankIcon()
	{
		// Ranks below 4 use a sprite named after the RankIcon member with that value, and the
		// number set by SetListItemUI is cleared.
		if( m_FriendData.ScoreRank < 4 )
		{
			m_RankText.text = string.Empty;
			m_RankIconObj.SetActive( true );
			m_RankSprite.spriteName = ((RankIcon)m_FriendData.ScoreRank).ToString();
		}
		else
		{
			m_RankIconObj.SetActive( false );
		}
	}


	public void SetProfileImage()
	{
		// A picture already cached on the friend record is reused. Otherwise a download starts
		// only when a URL exists.
		if( m_FriendData.Picture == null )
		{
			if( m_FriendData.PictureUrl == null || m_FriendData.PictureUrl.Length == 0 )
				return;

			// Unity cannot start a coroutine on an inactive object, so a hidden row skips the
			// download.
			if( this.gameObject.active == true )
			{
				StopCoroutine( "LoadProfileImage" );
				StartCoroutine( LoadProfileImage() );
			}
		}
		else
		{
			if( m_UserImage.mainTexture != m_FriendData.Picture )
				m_UserImage.mainTexture = m_FriendData.Picture;
		}
	}

	/// <summary>
	/// Waits for the request to finish, hands a result without error to FriendData.LoadProfileImage
	/// to fill m_UserImage, and disposes the request either way.
	/// </summary>
	IEnumerator LoadProfileImage() 
	{
		WWW www = new WWW( m_FriendData.PictureUrl );
		yield return www;
		
		if( www.isDone && www.error == null ) 
		{
			
			m_FriendData.LoadProfileImage( m_UserImage, www, false );
		}
		www.Dispose();
	}

	void SetMyBlockState()
	{
		// The platform-level block comes first: while it is set, only an alert shows and nothing
		// changes.
		if( DataManager.Inst.PlayerData.MsgBlockedKakao == true )
		{
			AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
			alertPopup.SetMessageText( KAKAO_MESSAGE_BLOCKED );
		}
		else if( DataManager.Inst.PlayerData.MsgBlocked == true )
		{
			// Unblocks at once, before the server answers; BlockMessageCallBack reverses both
			// flags if the request fails.
			DataManager.Inst.PlayerData.MsgBlocked = false;
			m_FriendData.MsgBlocked = false;

			Global.Inst.LoadingUI.Show( true );
			Global.Inst.NetworkMgr.BlockMessage( DataManager.Inst.PlayerData.ID, 0, BlockMessageCallBack );
		}
		else
		{
			ConfirmPopup popup = Global.Inst.PopupMgr.ShowPopup( PopupType.Confirm ) as ConfirmPopup;
			popup.SetMessageText( CONFIRM_BLOCK_MESSAGE );
			popup.SetDelegate( ConfirmMsgBlockDele );
		}

	}

	/// <summary>
	/// Runs when the confirm popup closes; only a true answer sets both flags and sends the block
	/// request with value 1.
	/// </summary>
	private void ConfirmMsgBlockDele(bool block)
	{
		if( block == true )
		{
			DataManager.Inst.PlayerData.MsgBlocked = true;
			m_FriendData.MsgBlocked = true;
			
			Global.Inst.LoadingUI.Show( true );
			Global.Inst.NetworkMgr.BlockMessage( DataManager.Inst.PlayerData.ID, 1, BlockMessageCallBack );
		}
	}
	

	void BlockMessageCallBack( BlockMessageCBData cbData )
	{
		// The loading overlay shown before the request is hidden whatever the result.
		Global.Inst.LoadingUI.Show( false );

		// Code 0 means success, and the row is repainted from the flags that were already changed.
		if( cbData.Result.Code == 0 )
		{
			if( m_IsMyRank )
			{
				m_ImageBG.spriteName = "Common_img_cell_yellow";
				Debug.Log("hahahahaha");

				if( m_FriendData.MsgBlocked )
				{
					m_GiftButtonBG.spriteName = "Main_toggle_heartoff";
					m_ImageBG.MakePixelPerfect();
				}
				else
				{
					m_GiftButtonBG.spriteName = "Main_toggle_hearton";
					m_ImageBG.MakePixelPerfect();
				}
			}
			else
			{
				m_ImageBG.spriteName = "Common_img_cell_blue";
				m_ImageBG.MakePixelPerfect();

				if( m_FriendData.MsgBlocked )
				{
					m_GiftButtonBG.spriteName = "Main_toggle_banheart";
					m_ImageBG.MakePixelPerfect();
					m_ImageBG.collider.enabled = false;
				}
				else
				{
					if( m_FriendData.GiftResetSec > 0 )
					{
						Debug.Log("Main_toggle_sendheart");
						m_ImageBG.collider.enabled = true;
						m_GiftButtonBG.spriteName = "Main_toggle_sendheart";
						m_ImageBG.MakePixelPerfect();
					}
					else
					{
						Debug.Log("Main_toggle_cooltime");
						m_ImageBG.collider.enabled = false;
						m_GiftButtonBG.spriteName = "Main_toggle_cooltime";
						m_ImageBG.MakePixelPerfect();
					}

				}			
			}
		}
		else
		{
			AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
			alertPopup.SetMessageText( cbData.Result.Message );

			// Inverts both flags back to their state before the click, because they were changed
			// before the request was sent.
			DataManager.Inst.PlayerData.MsgBlocked = !DataManager.Inst.PlayerData.MsgBlocked;
			m_FriendData.MsgBlocked = !m_FriendData.MsgBlocked;

		}

	}


}
