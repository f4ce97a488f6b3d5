/*
 * Renders one row of a gift-message list and lets the user claim its gift. Init caches the child
 * widgets and wires the gift button, then fills the row from m_MessageData: an icon chosen by gift
 * type, the text with {sender} and {count} filled in, and a sender picture. m_MessageData and
 * m_MessagePopup must be assigned before Init, because both are read there; m_FriendData is
 * optional and decides how the sender name and picture are found. A click hands the message and
 * this row back to the popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MessageListItem : ListItemBase
{
    private const string MESSAGE_TEXT_FRIEND = "{0} 님이\n{1} 보냈습니다.";
    private const string MESSAGE_TEXT_NONAME = "알수없는 친구가\n{0} 보냈습니다.";
    private const string MESSAGE_TEXT_MANAGER = "운영자가 드리는 선물! 운영자가\n{0} 보냈습니다.";
    private const string MESSAGE_TEXT_RANKREWARD = "지난주 스코어 보상! 운영자가\n {0} 보냈습니다.";
    private const string TEXTURE_RES_PATH = "UI/Textures/{0}";

    public MessagePopup m_MessagePopup;
    public GiftMessageData m_MessageData;
    public FriendData m_FriendData;

    GameObject m_GiftButtonObj;
    GameObject m_GiftButtonBGObj;
    GameObject m_ImageObj;
    GameObject m_MessageObj;
    UISprite m_GiftButtonBG;
    UITexture m_ImageSprite;
    UILabel m_MessageText;
    Texture2D m_RecvBtnTexture;

    public UIColliderClipper m_ColliderClipper;

    GameObject m_ListEntryObj;

    public MessageListItem()
    {
    }

    public override void Init()
	{
        // Order matters: SetListItemUI reads the container, sprite, label and texture that
        // FindGameObjects caches.
        FindGameObjects();
        SetListItemUI();
    }

    void Update()
    {
    }

    void OnEnable()
    {
        // A non-null m_ImageSprite shows FindGameObjects has run, so a re-enabled row can reapply
        // a picture downloaded meanwhile.
        if ((m_FriendData != null ) && (m_ImageSprite != null))
        {
            SetProfileImage();
        }
    }

    protected override void FindGameObjects()
    {
        // The prefab must contain each of these child paths; a missing one makes FindChild return
        // null and the .gameObject access throws.
        m_ListEntryObj = base.gameObject.transform.FindChild("ListEntry").gameObject;
        m_GiftButtonObj = m_ListEntryObj.transform.FindChild("ButtonsGift").gameObject;
        m_GiftButtonBGObj = m_ListEntryObj.transform.FindChild("ButtonsGift/GiftBG").gameObject;
        m_ImageObj = m_ListEntryObj.transform.FindChild("UserImage").gameObject;
        m_MessageObj = m_ListEntryObj.transform.FindChild("Message").gameObject;

        UIEventListener.Get(m_GiftButtonObj).onClick += OnGiftBtnClick;

        m_GiftButtonBG = m_GiftButtonBGObj.GetComponent<UISprite>();
        m_ImageSprite = m_ImageObj.GetComponent<UITexture>();
        m_MessageText = m_MessageObj.GetComponent<UILabel>();
    }

    public override void ListCountincreased()
    {
        m_MessagePopup.SetListCountincreased();
    }

    private void OnGiftBtnClick(GameObject go)
    {
        // Passes both the message and this row's GameObject to the popup.
        m_MessagePopup.ReceiveMessage(m_MessageData, base.gameObject);
    }

    private void SetListItemUI()
    { 
        // The clipper is built around the ListEntry container and initialised before any content
        // is set.
        m_ColliderClipper = base.gameObject.AddComponent<UIColliderClipper>();
        m_ColliderClipper.Container = m_ListEntryObj.transform;
        m_ColliderClipper.Init();

        string defaultMessage = string.Empty;
        string nickNameMessage = string.Empty;
        string finalMessage = string.Empty;

        defaultMessage = m_MessageData.Message;

        // Each of the four known types picks its own icon and any other type falls back to the
        // generic gift icon; MakePixelPerfect resizes the sprite to the new image.
        switch (m_MessageData.GiftType)
        {
            case GiftMessageType.Snow:
                m_GiftButtonBG.spriteName = "Main_img_getsnow";
                m_GiftButtonBG.MakePixelPerfect();
                break;
            case GiftMessageType.Fish:
                m_GiftButtonBG.spriteName = "Main_img_getfish";
                m_GiftButtonBG.MakePixelPerfect();
                break;
            case GiftMessageType.Heart:
                m_GiftButtonBG.spriteName = "Main_img_getheart";
                m_GiftButtonBG.MakePixelPerfect();
                break;
            case GiftMessageType.Token:
                m_GiftButtonBG.spriteName = "Main_img_gettoken";
                m_GiftButtonBG.MakePixelPerfect();
                break;
            default:
                m_GiftButtonBG.spriteName = "Main_img_getgift";
                m_GiftButtonBG.MakePixelPerfect();
                break;
        }

        // 메세지 앞쪽 플레이스홀더 넣기
        if (m_FriendData != null)
        {
            finalMessage = defaultMessage.Replace("{sender}", m_FriendData.NickName);
         }
        else
        {
            // With no friend record a default name is used, unless SenderID matches one of the
            // popup's gmIds; that match re-replaces from defaultMessage, so the default is
            // discarded.
            finalMessage = defaultMessage.Replace("{sender}", "친구");

            foreach (string gmid in m_MessagePopup.gmIds)
            {
                if (m_MessageData.SenderID == gmid)
                {
                    // Matched ids must be numeric for int.Parse; e.g. SenderID "3" looks up
                    // description 3 and uses its name.
                    string sendID = DescriptionDatabase.FindDescription(int.Parse(m_MessageData.SenderID)).name;
                    finalMessage = defaultMessage.Replace("{sender}", sendID);
                    break;
                }
            }
        }

        // Runs in every branch; GiftCount 5 turns {count} into "5".
        nickNameMessage = m_MessageData.GiftCount.ToString();
        finalMessage = finalMessage.Replace("{count}", nickNameMessage);

        m_MessageText.text = finalMessage;

        if (m_FriendData != null)
        {
            SetProfileImage();
        }
        else
        {
            // A sender that is neither a friend nor in gmIds gets no picture change, so the
            // texture stays as it was.
            foreach (string gmid in m_MessagePopup.gmIds)
            {
                if (m_MessageData.SenderID == gmid)
                {
                    SetGMProfileImage(m_MessageData.SenderID);
                    break;
                }
            }
        }
    }

    private void SetProfileImage()
    {
        if (m_FriendData == null)
        {
            return;
        }

        // 프로필 사진이 아직 다운로드가 끝나지 않은 상태라면
        if (m_FriendData.Picture == null)
        {
            // 원래 없는 사진이라면
            if (m_FriendData.PictureUrl == null || m_FriendData.PictureUrl.Length == 0)
            {
                return;
            }
            // 다운로드를 해야한다면
            else
            {
                StartCoroutine(LoadProfileImage());
            }
        }
        // 프로필 사진이 다운로드 받아진 상태일 경우
        else
        {
            // Skips the assignment when the downloaded texture is already shown.
            if (m_ImageSprite.mainTexture != m_FriendData.Picture)
            {
                m_ImageSprite.mainTexture = m_FriendData.Picture;
            }
        }
    }

    // 프로필 사진을 다운로드 받아와서 FriendData에 저장
    IEnumerator LoadProfileImage()
    {
        WWW www = new WWW(m_FriendData.PictureUrl);

        yield return www;

        // On failure nothing is stored, Picture stays null, and the next SetProfileImage call,
        // such as from OnEnable, starts a new download; Dispose runs either way.
        if (www.isDone && (www.error == null))
        {
            m_FriendData.LoadProfileImage(m_ImageSprite, www, true);
        }
        www.Dispose();
    }

    private void SetGMProfileImage(string gmid)
    {
        // For gmid "3" this loads "UI/Textures/img_GM3" from Resources; the as-cast gives null if
        // the asset is missing or not a Texture2D.
        Texture2D profileImg = Resources.Load(string.Format(TEXTURE_RES_PATH, "img_GM" + gmid)) as Texture2D;
        m_ImageSprite.mainTexture = profileImg;
    }
}
