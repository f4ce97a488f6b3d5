/*
 * Base for popups that animate: it creates the shared MovablePopupBase prefab under the global GUI
 * parent and exposes its animation button, background and loading children to subclasses.
 * LoadPopup builds the prefab through FindGameObjects. A subclass that overrides FindGameObjects
 * must call the base first, so that m_AnimBtnObj exists before its own content is parented under
 * it. DestroyPopup fires the destroy callbacks before it removes the prefab.
 */
using UnityEngine;

/// <summary>
/// 팝업들 중 움직임이 있는 애니메이션들이 들어가는 팝업들의 베이스 클래스입니다.
/// </summary>
public abstract class MovablePopupBase : PopupBase
{
	public delegate void DestroyDelegate();
	/// <summary>
	/// Multicast callback run by DestroyPopup: Set replaces it, Add appends to it and Clear drops
	/// every handler.
	/// </summary>
	protected DestroyDelegate	m_DestroyCallBack;
    protected GameObject m_MovablePopupObj;
    protected GameObject m_AnimBtnObj;

    protected GameObject PopupBG;

    protected LoadingUI loadingUI;

	public override void LoadPopup()
	{
		FindGameObjects();
	}

	public override void LateLoadPopup()
	{
	}

	public override void DestroyPopup()
	{
		if( m_DestroyCallBack != null )
		{
			m_DestroyCallBack();
		}

		// Destroying the root also destroys its children, including subclass content attached
		// under m_AnimBtnObj.
		Object.Destroy(m_MovablePopupObj);
	} 
	
	public virtual void SetDestroyDelegate( DestroyDelegate callBack )
	{
		m_DestroyCallBack = callBack;
	}	// SetDestroyDelegate()

	public virtual void AddDestroyDelegate( DestroyDelegate callBack )
	{
		m_DestroyCallBack += callBack;
	}	// AddDestroyDelegate()

	public virtual void ClearDestroyDelegate()
	{
		m_DestroyCallBack = null;
	}	// ClearDestroyDelegate()

	protected virtual void FindGameObjects()
	{
		m_MovablePopupObj = Object.Instantiate(Resources.Load("Popup/MovablePopupBase")) as GameObject;
		m_MovablePopupObj.transform.parent = Global.Inst.GUIParentObj.transform;
		m_MovablePopupObj.transform.localPosition = new Vector3(0f, 0f, -100f);
		m_MovablePopupObj.transform.localScale = Vector3.one;
		
		loadingUI = m_MovablePopupObj.transform.FindChild("LoadingAnim").GetComponent<LoadingUI>();

        m_AnimBtnObj = m_MovablePopupObj.transform.FindChild("AnimBtn").gameObject;
        PopupBG = m_MovablePopupObj.transform.FindChild("BackgroundPanel").gameObject;
    }
}
