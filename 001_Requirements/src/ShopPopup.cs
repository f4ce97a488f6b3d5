/*
 * Manages the movable shop frame shared by the heart, snow and fish shops. FindGameObjects looks
 * the frame up by name and creates it only when it is absent. When it reuses an existing frame it
 * sets m_curTapType to TT_EXIST, and in both cases it caches the three entry parents and tab
 * buttons. A tab click opens the matching shop only if no child with that shop's name sits under
 * its parent. DestroyPopup runs the destroy callback and then removes the whole frame.
 */
using UnityEngine;

public class ShopPopup : PopupBase
{
    public delegate void DestroyDelegate();

    /// <summary>
    /// TT_EXIST marks a popup built over a frame that already existed; derived shops use it to
    /// leave the tab selection alone.
    /// </summary>
    public enum tapState
    {
		TT_NONE = 0,
		TT_EXIST,
    }

    protected const string POPUP_BASE_NAME = "ShopPopupBase";
    protected const string POPUP_HEART_NAME = "HeartShopPopup";
    protected const string POPUP_SNOW_NAME = "SnowShopPopup";
    protected const string POPUP_FISH_NAME = "FishShopPopup";

    public tapState m_curTapType;

    protected GameObject m_MovablePopupObj;
	protected GameObject m_AnimBtnObj;
    protected DestroyDelegate m_DestroyCallBack;

    protected Transform m_SnowParentObj;
    protected Transform m_FishParentObj;
    protected Transform m_HeartParentObj;

    protected GameObject m_SnowTapBtnObj;
    protected GameObject m_FishTapBtnObj;
    protected GameObject m_HeartTapBtnObj;

	protected GameObject m_shopTipObj;
	protected UILabel	 m_shopTipText;

    public override void LoadPopup()
    {
        // Derived shops override FindGameObjects and call the base version first, so the frame
        // exists before they add their content.
        FindGameObjects();
    }
    public override void LateLoadPopup()
    {
    }
    public override void DestroyPopup()
    {
        // The callback runs while the frame is still present, before it is removed.
        if (m_DestroyCallBack != null)
        {
            m_DestroyCallBack();
        }
        // 지우는 프레임에 새로 여는 상점이 GameObject.Find 로 이 틀을 다시 찾지 않게 먼저 숨긴다
        m_MovablePopupObj.SetActive(false);
        Object.Destroy(m_MovablePopupObj);
    }

    /// <summary>
    /// Set replaces any destroy callback, Add chains another one, and Clear drops them all.
    /// </summary>
    public virtual void SetDestroyDelegate(DestroyDelegate callBack)
    {
        m_DestroyCallBack = callBack;
    }
    public virtual void AddDestroyDelegate(DestroyDelegate callBack)
    {
        m_DestroyCallBack += callBack;
    }
    public virtual void ClearDestroyDelegate()
    {
        m_DestroyCallBack = null;
    }

    protected virtual void FindGameObjects()
	{
        // GameObject.Find returns only active objects, so a frame hidden in DestroyPopup is not
        // reused.
        m_MovablePopupObj = GameObject.Find(POPUP_BASE_NAME);
        if (m_MovablePopupObj == null)
        {
            m_MovablePopupObj = Instantiate(Resources.Load("Popup/ShopPopupBase")) as GameObject;
            m_MovablePopupObj.name = POPUP_BASE_NAME;
            // localPosition and localScale are reset after reparenting, so the frame ends up at
            // the same place under the GUI parent in both branches.
            m_MovablePopupObj.transform.parent = Global.Inst.GUIParentObj.transform;
            m_MovablePopupObj.transform.localPosition = new Vector3(0, 0, -640);
            m_MovablePopupObj.transform.localScale = new Vector3(1, 1, 1);
			
			m_AnimBtnObj = m_MovablePopupObj.transform.FindChild("AnimBtn").gameObject;
			
			m_SnowParentObj = m_AnimBtnObj.transform.FindChild("SnowEntry");
			m_FishParentObj = m_AnimBtnObj.transform.FindChild("FishEntry");
			m_HeartParentObj = m_AnimBtnObj.transform.FindChild("HeartEntry");

			m_SnowTapBtnObj = m_AnimBtnObj.transform.FindChild("Title3/Snow").gameObject;
			m_FishTapBtnObj = m_AnimBtnObj.transform.FindChild("Title3/Fish").gameObject;
			m_HeartTapBtnObj = m_AnimBtnObj.transform.FindChild("Title3/Heart").gameObject;
			
			m_HeartTapBtnObj = m_AnimBtnObj.transform.FindChild("Title3/Heart").gameObject;

			m_shopTipObj = m_AnimBtnObj.transform.FindChild("foregroundBase").gameObject;
			m_shopTipText = m_shopTipObj.transform.FindChild("shopTipText").GetComponent<UILabel>();
			    
			// The tip bar is shown only when the login data carries shop tip text.
			if(DataManager.Inst.PlayerData.login_data.m_tip_shop != string.Empty )
			{
				m_shopTipObj.SetActive(true);
				m_shopTipText.text = DataManager.Inst.PlayerData.login_data.m_tip_shop;
			}
			else 
			{
				m_shopTipObj.SetActive(false);
			}

			// Tab listeners are added only when the frame is created. The reuse branch skips them,
			// so each tab keeps a single handler.
			UIEventListener.Get(m_FishTapBtnObj).onClick += OnFishTapClick;
			UIEventListener.Get(m_SnowTapBtnObj).onClick += OnSnowTapClick;
			UIEventListener.Get(m_HeartTapBtnObj).onClick += OnHeartTapClick;
		}
		else
		{
			// Each popup instance has its own fields, so a popup reusing the frame must look up
			// the same children again.
			m_curTapType = tapState.TT_EXIST;
			m_MovablePopupObj.transform.parent = Global.Inst.GUIParentObj.transform;
            m_MovablePopupObj.transform.localPosition = new Vector3(0, 0, -640);
            m_MovablePopupObj.transform.localScale = new Vector3(1, 1, 1);
			
			m_AnimBtnObj = m_MovablePopupObj.transform.FindChild("AnimBtn").gameObject;
			
			m_SnowParentObj = m_AnimBtnObj.transform.FindChild("SnowEntry");
			m_FishParentObj = m_AnimBtnObj.transform.FindChild("FishEntry");
			m_HeartParentObj = m_AnimBtnObj.transform.FindChild("HeartEntry");
			
			m_SnowTapBtnObj = m_AnimBtnObj.transform.FindChild("Title3/Snow").gameObject;
			m_FishTapBtnObj = m_AnimBtnObj.transform.FindChild("Title3/Fish").gameObject;
			m_HeartTapBtnObj = m_AnimBtnObj.transform.FindChild("Title3/Heart").gameObject;
		}
	}

	public void OnSnowTapClick(GameObject go)
	{	
		// Shows the snow shop only when its content is not already under the snow parent, so
		// clicking the tab that is already open does nothing. The heart and fish tabs follow the
		// same rule.
		Transform child =  m_SnowParentObj.FindChild(POPUP_SNOW_NAME);
		if(child == null )
		{
			Global.Inst.PopupMgr.ShowPopup(PopupType.SnowShop);
		}
	}
	
	public void OnHeartTapClick(GameObject go)
	{
		Transform child =  m_HeartParentObj.FindChild(POPUP_HEART_NAME);

		if(child == null )
		{
			Global.Inst.PopupMgr.ShowPopup(PopupType.HeartShop);
		}
	}
	
	public void OnFishTapClick(GameObject go)
	{
		Transform child =  m_FishParentObj.FindChild(POPUP_FISH_NAME);

		if(child == null )
		{
			Global.Inst.PopupMgr.ShowPopup(PopupType.FishShop);
		}
	}
}
