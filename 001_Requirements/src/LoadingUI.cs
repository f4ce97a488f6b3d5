/*
 * Awake loads the loading prefab from Resources once, parents it under this object and hides it.
 * Show then only toggles whether it is active.
 */
using UnityEngine;

/// <summary>
///  통신 중 화면을 막는 로딩 표시
/// </summary>
public class LoadingUI : MonoBehaviour
{
	private const string LOADING_RES_PATH = "UI/LoadingUI";

	private GameObject m_LoadingObj;

	private void Awake()
	{
		m_LoadingObj = Instantiate(Resources.Load(LOADING_RES_PATH)) as GameObject;
		m_LoadingObj.transform.parent = transform;
		m_LoadingObj.SetActive(false);
	}

	public void Show(bool show)
	{
		m_LoadingObj.SetActive(show);
	}
}
