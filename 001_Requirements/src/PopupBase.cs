using UnityEngine;

/// <summary>
///  팝업 베이스 클래스
/// </summary>
public abstract class PopupBase : Object
{
    protected const string POPUP_RES_PATH = "Popup/";

    // 로드 해제시 수행하는 함수
    public abstract void LoadPopup();		
	public abstract void DestroyPopup();

	// 로드 후 수행하는 함수
	public virtual void LateLoadPopup()
	{
	}

	public virtual void UpdatePopup()
	{
	}

    public virtual void UpdateGUI()
    {

    }

	public virtual void OnApplicationPause(bool pause)
    {
    }

	public virtual void OnApplicationQuit()
    {
    }
}
