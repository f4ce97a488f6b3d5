/*
 * Shows one entry in the invite list: the friend's nickname and picture and two invite buttons,
 * one for a fish reward and one for a heart reward. Init caches the child widgets, then builds the
 * row. Click handlers open the gift popup in invite mode, passing this row. A message block or an
 * active invite cooldown greys out the fish button and hides the heart button.
 */
using UnityEngine;
using System.Collections;
using System;

public class InviteListItem : ListItemBase 
{
	const string TIME_FORMAT_DAY	= "{0:0}일 {1:00}시간";
	const string TIME_FORMAT_HOUR	= "{0:00}시간 {1:00}분";
	const string TIME_FORMAT_MINUTE	= "{0:00}분 {1:00}초";

	public   InvitePopup m_InvitePopup;
	public FriendData	m_FriendData;
	
	GameObject		m_InviteFishObj;
	GameObject		m_InviteHeartObj;
	public	UIColliderClipper m_ColliderClipper;

	private GameObject m_ListEntryObj;
	
	GameObject		m_ImageObj;
	GameObject		m_NickNameObj;

    UITexture	    m_ImageSprite;
    UILabel		    m_NickNameText;
	
	UISlicedSprite		m_InviteFishBtnImg;


	/// <summary>
	/// Wires up the handlers and the clipper, so it should run only once per row.
	/// </summary>
	public override void Init()
	{
		FindGameObjects();
		SetListItemUI();
	}

	/// <summary>
	/// Reloads the picture when the row is shown again. The null checks skip this until Init has
	/// cached the widgets and the data is set.
	/// </summary>
	void OnEnable()
	{
		if( m_FriendData != null && m_ImageSprite != null )
		{
			SetProfileImage();
		}
	}

	protected override void FindGameObjects()
	{
		m_ListEntryObj  = this.gameObject.transform.FindChild("ListEntry").gameObject;
		m_InviteFishObj = m_ListEntryObj.transform.FindChild("ButtonInviteFish").gameObject;
		m_InviteHeartObj = m_ListEntryObj.transform.FindChild("ButtonInviteHeart").gameObject;
		m_ImageObj  = m_ListEntryObj.transform.FindChild("UserImage").gameObject;
		m_NickNameObj  = m_ListEntryObj.transform.FindChild("NickName").gameObject;
		m_InviteFishBtnImg = m_InviteFishObj.transform.GetComponentInChildren<UISlicedSprite>();
		
		m_ImageSprite		= m_ImageObj.GetComponent<UITexture>();
		m_NickNameText	    = m_NickNameObj.GetComponent<UILabel>();
	}

	/// <summary>
	/// Forwards the list-growth notice to the owning popup, which must be assigned before it fires.
	/// </summary>
	public override void ListCountincreased ()
	{
		m_InvitePopup.SetListCountincreased();
	}

	/// <summary>
	/// Blocked state disables the fish collider and hides the heart button; the fish sprite also
	/// tells a platform-level block apart from other blocked cases. Unblocked state restores the
	/// fish sprite and shows both buttons.
	/// </summary>
	public void SetInviteBlockState( bool isBlock )
	{
		if( isBlock )
		{
			m_InviteFishObj.collider.enabled = false;

			if( m_FriendData.MsgBlockedKakao )
			{
				m_InviteFishBtnImg.spriteName = "Main_toggle_letter_off";
			}
			else
			{
				m_InviteFishBtnImg.spriteName = "Main_toggle_letterg";
			}

			m_InviteFishBtnImg.MakePixelPerfect();

			m_InviteHeartObj.SetActive(false);

		}
		else
		{
			m_InviteFishBtnImg.spriteName = "Main_btn_fish";
			m_InviteFishBtnImg.MakePixelPerfect();
				
			m_InviteFishObj.collider.enabled = true;
			m_InviteFishObj.SetActive( true );
			m_InviteHeartObj.SetActive( true );

		}
	}

	void OnInviteFishBtnClick( GameObject go )
	{
		GiftSendPopup popup = Global.Inst.PopupMgr.ShowPopup( PopupType.GiftSend ) as GiftSendPopup;
		popup.m_FriendData = m_FriendData;
		popup.m_InviteListItem = this;
		popup.m_MessageType = messageType.INVITE;
		popup.m_RewardGiftType = RewardGiftType.Fish;
		DebugUtils.Log("RewardGiftType.Fish");
	}

	void OnInviteHeartBtnClick( GameObject go )
	{
		GiftSendPopup popup = Global.Inst.PopupMgr.ShowPopup( PopupType.GiftSend ) as GiftSendPopup;
		popup.m_FriendData = m_FriendData;
		popup.m_InviteListItem = this;
		popup.m_MessageType = messageType.INVITE;
		popup.m_RewardGiftType = RewardGiftType.Heart;
		DebugUtils.Log("RewardGiftType.Heart");
	}

	void SetListItemUI()
	{
		// Adds a clipper and subscribes the handlers on every call, so this must not repeat on the
		// same row.
		m_ColliderClipper = this.gameObject.AddComponent<UIColliderClipper>();
		m_ColliderClipper.Container = m_ListEntryObj.transform;
		m_ColliderClipper.Init();

		m_NickNameText.text = m_FriendData.NickName;

		SetProfileImage();

		UIEventListener.Get( m_InviteFishObj ).onClick += OnInviteFishBtnClick;
		UIEventListener.Get( m_InviteHeartObj ).onClick += OnInviteHeartBtnClick;

		if( m_FriendData.MsgBlocked )
		{
			SetInviteBlockState( true );
		}
		else
		{
			// With now 5000, InviteResetSec 4000 and an interval of 1500, 5000 <= 5500 holds, so
			// both invite buttons stay blocked until 5501.
			if( Global.Inst.ConvertToGameServerUnixTimestamp( DateTime.Now ) <= m_FriendData.InviteResetSec + DataManager.Inst.PlayerData.setup_data.m_invitation_interval_time )
			{
				SetInviteBlockState( true );
			}
			else
			{
				SetInviteBlockState( false );
			}
		}
	}


	void SetProfileImage()
	{
		if( m_FriendData.Picture == null )
		{
			if( m_FriendData.PictureUrl == null || m_FriendData.PictureUrl.Length == 0 )
				return;

			// Unlike the friend row, there is no active check here, so the row must be active when
			// this runs.
			StartCoroutine( LoadProfileImage() );
		}
		else
		{
			if( m_ImageSprite.mainTexture != m_FriendData.Picture )
				m_ImageSprite.mainTexture = m_FriendData.Picture;

		}
	}

	/// <summary>
	/// Waits for the download, fills m_ImageSprite only on success, and disposes the request in
	/// both cases.
	/// </summary>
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
}
