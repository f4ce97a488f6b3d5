/*
 * Keeps the menus that are open, in activation order, and a stack of menus to return to on back
 * navigation. MenuBase reports its activation and deactivation here and pushes or pops the stack.
 * Find gets the nearest controller up the hierarchy, or adds one to the root object when none
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  장면의 메뉴 전환과 뒤로 가기 기록
/// </summary>
public class UIController : MonoBehaviour
{
	public MenuBase defaultMenu;
	public bool isLoading;

	private readonly List<MenuBase> m_ActiveMenus = new List<MenuBase>();
	private readonly Stack<MenuBase> m_Previous = new Stack<MenuBase>();

	// 부모에 있는 컨트롤러, 없으면 최상위 오브젝트에 만든다
	public static UIController Find(GameObject go)
	{
		UIController controller = Utils.GameObjectUtils.FindComponentInSelfAndParent<UIController>(go);
		if (controller == null)
		{
			controller = go.transform.root.gameObject.AddComponent<UIController>();
		}
		return controller;
	}

	public void OnMenuActivated(MenuBase menu)
	{
		// Removing before adding keeps each menu in the list once and moves a reactivated menu to
		// the end, so the last entry is the most recent.
		m_ActiveMenus.Remove(menu);
		m_ActiveMenus.Add(menu);
	}

	public void OnMenuDeactivated(MenuBase menu)
	{
		m_ActiveMenus.Remove(menu);
	}

	public void PushPrevious(MenuBase menu)
	{
		m_Previous.Push(menu);
	}

	public void ActivatePrevious()
	{
		if (m_Previous.Count > 0)
		{
			// An empty stack does nothing, so going back with no history only closes the current
			// menu.
			m_Previous.Pop().Activate();
		}
	}

	// 기본 메뉴를 뺀, 가장 나중에 열린 메뉴
	public MenuBase GetActiveWithoutdefaultMenu()
	{
		for (int i = m_ActiveMenus.Count - 1; i >= 0; i--)
		{
			MenuBase menu = m_ActiveMenus[i];
			// Skips destroyed entries, the default menu, and menus whose object is inactive in the
			// hierarchy.
			if (menu != null && menu != defaultMenu && menu.gameObject.activeInHierarchy)
			{
				return menu;
			}
		}
		return null;
	}
}
