using System.Collections;
using UnityEngine;

/// <summary>
///  UIController 가 관리하는 메뉴 (한 번에 하나씩 앞에 뜬다)
/// </summary>
public class MenuBase : MonoBehaviour
{
	private UIController m_UIController;

	public UIController uiController
	{
		get
		{
			if (m_UIController == null)
			{
				m_UIController = UIController.Find(gameObject);
			}
			return m_UIController;
		}
	}

	public virtual void Activate()
	{
		gameObject.SetActive(true);
		uiController.OnMenuActivated(this);
	}

	public virtual void Deactivate()
	{
		uiController.OnMenuDeactivated(this);
		gameObject.SetActive(false);
	}

	// 다음 메뉴를 연다: rememberAsPrevious 면 뒤로 가기로 이 메뉴에 돌아온다, hideThis 면 이 메뉴를 닫는다
	public void ActivateNextMenu(MenuBase nextMenu, bool rememberAsPrevious, bool hideThis)
	{
		if (rememberAsPrevious)
		{
			uiController.PushPrevious(this);
		}
		if (hideThis)
		{
			Deactivate();
		}
		nextMenu.Activate();
	}

	public void BackToPreviousMenu()
	{
		Deactivate();
		uiController.ActivatePrevious();
	}

	public IEnumerator WaitUntilDeactivated()
	{
		while (gameObject.activeInHierarchy)
		{
			yield return null;
		}
	}
}
