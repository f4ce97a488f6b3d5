/*
 * Manages every popup's lifecycle, moving each one through four dictionaries, one stage per frame:
 * created, loaded, late-loaded and updating. ShowPopup builds a popup and queues it. Update then
 * calls LoadPopup, LateLoadPopup and UpdatePopup, and OnGUI calls UpdateGUI. A popup stays in its
 * previous dictionary until the next stage's pass removes it, and that leftover entry is what
 * stops a stage from running twice in one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Project/Global/Managers/PopupManager")]
public class PopupManager : MonoBehaviour 
{	
	/// <summary>
	/// Each dictionary maps a popup to itself and serves only as a set with fast ContainsKey.
	/// </summary>
	private Dictionary<PopupBase, PopupBase> m_PopupCreatedList;
    private Dictionary<PopupBase, PopupBase> m_PopupLoadedList;
    private Dictionary<PopupBase, PopupBase> m_PopupLateLoadedList;
    private Dictionary<PopupBase, PopupBase> m_PopupUpdateList;

    private void Start() 
    {
        m_PopupCreatedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupLoadedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupLateLoadedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupUpdateList = new Dictionary<PopupBase, PopupBase>();
    }

    /// <summary>
    /// Trace for one popup P. Frame 1: LoadPopup adds P to loaded, then LateLoadPopup only drops it
    /// from created. Frame 2: LateLoadPopup runs P.LateLoadPopup, and UpdatePopup drops P from
    /// loaded. Frame 3: UpdatePopup moves P to the update list and calls P.UpdatePopup. The first
    /// OnGUI after that drops P from late-loaded, and later OnGUI calls run P.UpdateGUI.
    /// </summary>
    private void Update() 
    {
        if (m_PopupCreatedList.Count > 0)
        {
            LoadPopup();
        }

        if (m_PopupCreatedList.Count > 0 || m_PopupLoadedList.Count > 0)
        {
            LateLoadPopup();
        }
        
        if (m_PopupLateLoadedList.Count > 0 || m_PopupUpdateList.Count > 0)
        {
            UpdatePopup();
        }
    }

    private void OnGUI() 
    {
        if (m_PopupUpdateList.Count > 0) 
        {
            UpdateGUI();
        }
    }

    /// <summary>
    /// Only popups that have reached the update stage receive pause and quit.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            popup.OnApplicationPause(pause);
        }
    }

    private void OnApplicationQuit()
    {
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            popup.OnApplicationQuit();
        }
    }

    public PopupBase ShowPopup(PopupType type)
    {
        PopupBase popup = CreatePopup(type);
        m_PopupCreatedList.Add(popup, popup);
        return popup;
    }

    /// <summary>
    /// The popup object exists at once but joins the created list only after delayTime seconds.
    /// Until then it is in no list, so DestroyPopup only logs and HasPopup does not count it.
    /// </summary>
    public PopupBase ShowPopup(PopupType type, float delayTime)
    {
        PopupBase popup = CreatePopup(type);
        StartCoroutine(PopupDelayer(popup, delayTime));
        return popup;
    }

    public void DestroyPopup(PopupBase popup)
    {
        // A popup still only in the created list is dropped without its DestroyPopup being called,
        // because its LoadPopup has not run yet. From the loaded stage on, it is removed from
        // every list and told to destroy itself.
        if (m_PopupCreatedList.ContainsKey(popup) || m_PopupLoadedList.ContainsKey(popup) || m_PopupLateLoadedList.ContainsKey(popup) || m_PopupUpdateList.ContainsKey(popup))
        {
            m_PopupCreatedList.Remove(popup);
            if (m_PopupLoadedList.ContainsKey(popup) || m_PopupLateLoadedList.ContainsKey(popup) || m_PopupUpdateList.ContainsKey(popup))
            {
	            m_PopupLoadedList.Remove(popup);
	            m_PopupLateLoadedList.Remove(popup);
	            m_PopupUpdateList.Remove(popup);
	            popup.DestroyPopup();
            }
        }
        else
        {
            DebugUtils.Log("PopupManager::DestroyPopup(): The popup window trying to destroy was not found!");
        }
    }

    public bool HasPopup()
    {
        int totalCount = m_PopupCreatedList.Count + m_PopupLoadedList.Count + m_PopupLateLoadedList.Count + m_PopupUpdateList.Count;
        return totalCount > 0;
    }

    public void DestroyAllPopup()
    {
        // Keys are copied first because DestroyPopup removes entries from the dictionaries, and
        // changing a dictionary during foreach throws. A popup held in two stages is copied twice,
        // and its second DestroyPopup call only logs.
        List<PopupBase> popupList = new List<PopupBase>();
        foreach (PopupBase popup in m_PopupCreatedList.Keys)
        {
            popupList.Add(popup);
        }
        foreach (PopupBase popup in m_PopupLoadedList.Keys)
        {
            popupList.Add(popup);
        }
        foreach (PopupBase popup in m_PopupLateLoadedList.Keys)
        {
            popupList.Add(popup);
        }
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            popupList.Add(popup);
        }

        foreach (PopupBase popup in popupList)
        {
            DestroyPopup(popup);
        }
    }

    private PopupBase CreatePopup(PopupType type)
    {
        // A PopupType with no case returns null, and ShowPopup's Dictionary.Add then throws on the
        // null key.
        PopupBase popup = null;
        switch (type)
        {
            case PopupType.Provision:
                popup = new ProvisionPopup();
                break;
            case PopupType.Notice:
                popup = new NoticePopup();
                break;
			case PopupType.WebNotice:
				popup = new WebNoticePopup();
				break;
            case PopupType.Review:
                popup = new ReviewPopup();
                break;
			case PopupType.Message:
				popup = new MessagePopup();
				break;
			case PopupType.Invite:
				popup = new InvitePopup();
				break;
			case PopupType.HeartShop:
				popup = new HeartShopPopup();
				break;
			case PopupType.AchievementPopup:
				popup = new AchievementPopup();
				break;
			case PopupType.SnowShop:
                popup = new SnowShopPopup();
				break;
			case PopupType.FishShop:
                popup = new FishShopPopup();
 				break;
			case PopupType.GiftSend:
				popup = new GiftSendPopup();
 				break;
			case PopupType.Setting:
				popup = new SettingPopup();
				break;
			case PopupType.Confirm:
				popup = new ConfirmPopup();
				break;
            case PopupType.Alert:
                popup = new AlertPopup();
                break;
            case PopupType.Reward:
                       popup = new RewardPopup();
                       break;
			case PopupType.DailyReward:
				popup = new DailyRewardPopup();
				break;
            case PopupType.InviteReward:
                       popup = new InviteRewardPopup();
				break;
			case PopupType.Brag:
            popup = new BragPopup();
			break;
			case PopupType.Ask:
            popup = new AskPopup();
			break;
			case PopupType.LastRank:
            popup = new LastRankPopup();
			break;
 		}
        
        return popup;
    }

    private void LoadPopup()
    {
        foreach (PopupBase popup in m_PopupCreatedList.Keys)
        { 
            popup.LoadPopup();
            m_PopupLoadedList.Add(popup, popup);
        }
    }

    private void LateLoadPopup()
    {        
        foreach (PopupBase popup in m_PopupLoadedList.Keys)
        { 
            if (m_PopupCreatedList.ContainsKey(popup))
            {
                m_PopupCreatedList.Remove(popup);
            }
            else
            {
                popup.LateLoadPopup();            
                m_PopupLateLoadedList.Add(popup, popup);
            }
        }
    }

    private void UpdatePopup()
    {
        foreach (PopupBase popup in m_PopupLateLoadedList.Keys)
        {
            if (m_PopupLoadedList.ContainsKey(popup))
            {
                m_PopupLoadedList.Remove(popup);
            }
            else
            {
                m_PopupUpdateList.Add(popup, popup);
            }
        }
        
        // Iterates a copy so the dictionary can change while popups update. ContainsKey skips any
        // popup removed earlier in the same pass.
        foreach (PopupBase popup in new List<PopupBase>(m_PopupUpdateList.Keys))
        {
            if (m_PopupUpdateList.ContainsKey(popup))
            {
                popup.UpdatePopup();
            }
        }
    }

    private void UpdateGUI()
    {        
        foreach (PopupBase popup in new List<PopupBase>(m_PopupUpdateList.Keys))
        { 
            // The first OnGUI after a popup reaches the update list only clears its late-loaded
            // entry, so UpdateGUI starts on the next OnGUI call.
            if (m_PopupLateLoadedList.ContainsKey(popup))
            {
                m_PopupLateLoadedList.Remove(popup);
            }
            else if (m_PopupUpdateList.ContainsKey(popup))
            {
                popup.UpdateGUI();
            }
        }
    }

    private IEnumerator PopupDelayer(PopupBase popup, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        m_PopupCreatedList.Add(popup, popup);
    }
}
