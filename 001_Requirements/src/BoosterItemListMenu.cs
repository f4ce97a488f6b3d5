using UnityEngine;

// 상점의 부스터 목록
public class BoosterItemListMenu : MonoBehaviour
{
	public MenuBase menuBase;
}
