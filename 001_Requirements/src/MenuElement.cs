using UnityEngine;

/// <summary>
///  메뉴 안의 버튼과 항목: 자기가 속한 메뉴를 찾아 둔다
/// </summary>
public class MenuElement : MonoBehaviour
{
	private MenuBase m_MenuBase;

	public MenuBase menuBase
	{
		get
		{
			if (m_MenuBase == null)
			{
				m_MenuBase = Utils.GameObjectUtils.FindComponentInSelfAndParent<MenuBase>(gameObject);
			}
			return m_MenuBase;
		}
	}

	public UIController uiController
	{
		get { return UIController.Find(gameObject); }
	}

	public virtual void Start()
	{
	}
}
