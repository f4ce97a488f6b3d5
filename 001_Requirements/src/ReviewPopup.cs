using UnityEngine;

/// <summary>
/// 리뷰 요청 팝업 클래스
/// </summary>
public class ReviewPopup : MovablePopupBase 
{
    #region Delegates
    public enum ChoiceType
    {
        Yes,
        No,
        Later
    }

    public delegate void ReviewPopupDelegate( ChoiceType choiceType );
    #endregion
    #region Member Variables

    private ReviewPopupDelegate m_ReviewCallBack;

    #region GameObjects

    GameObject m_ReviewPopup;
    GameObject m_YesBtnObj;
    GameObject m_NoBtnObj;
    GameObject m_LaterBtnObj;
    GameObject m_CloseBtnObj;
    GameObject m_PressedObj;
    UIButton m_PopupParentBtn;				// 팝업이 떠있을 때 배경을 누르지 못하게 잡아둠



    #endregion

    #endregion

    #region Methods

    #region PopupBase Members

    public override void LoadPopup()
    {
		base.LoadPopup();
    }

    public override void LateLoadPopup()
    {
		base.LateLoadPopup();
    }

    public override void DestroyPopup()
    {
        if (m_ReviewCallBack != null)
        {
            m_ReviewCallBack(ChoiceType.Later);
            m_ReviewCallBack = null;
        }

		base.DestroyPopup();
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// 팝업 콜백 함수 세트
    /// </summary>
    /// <param name="dele">팝업 스크립트 객체의 콜백 함수</param>
    public void SetReviewDelegate( ReviewPopupDelegate dele )
    {
        m_ReviewCallBack = dele;
    }

    /// <summary>
    /// 팝업 콜백 함수 추가
    /// </summary>
    /// <param name="dele">팝업 스크립트 객체의 콜백 함수</param>
    public void AddReviewDelegate( ReviewPopupDelegate dele )
    {
        m_ReviewCallBack += dele;
    }

    #endregion

    #region UI
    #endregion

    #region Methods

    /// <summary>
    /// GameObjects를 찾아 host 변수에 설정
    /// </summary>
    protected override void FindGameObjects()
    {
		base.FindGameObjects();
		
		m_ReviewPopup = Object.Instantiate(Resources.Load("Popup/ReviewPopup")) as GameObject;
		m_ReviewPopup.transform.parent = m_AnimBtnObj.transform;
		m_ReviewPopup.transform.localPosition = Vector3.zero;

		m_YesBtnObj = m_ReviewPopup.transform.FindChild("Review/BtnYes").gameObject;
		m_NoBtnObj = m_ReviewPopup.transform.FindChild("Review/BtnNo").gameObject;
		m_LaterBtnObj = m_ReviewPopup.transform.FindChild("Review/BtnLater").gameObject;
		m_CloseBtnObj = m_ReviewPopup.transform.FindChild("CloseBtn").gameObject;
	}

    /// <summary>
    /// 팝업의 Yes 버튼을 눌렀을 때의 핸들러
    /// </summary>
    void OnYesBtnClick()
    {
        if (m_ReviewCallBack != null)
        {
            m_ReviewCallBack (ChoiceType.Yes);
            m_ReviewCallBack = null;
        }

		Global.Inst.PopupMgr.DestroyPopup(this);
    }

    /// <summary>
    /// 팝업의 No 버튼을 눌렀을 때의 핸들러
    /// </summary>
    void OnNoBtnClick()
    {
        if (m_ReviewCallBack != null)
        {
            m_ReviewCallBack(ChoiceType.No);
            m_ReviewCallBack = null;
        }

		Global.Inst.PopupMgr.DestroyPopup(this);
	}

	void OnLaterBtnClick()
	{
		Global.Inst.PopupMgr.DestroyPopup(this);
	}

    #endregion
    #endregion
}
