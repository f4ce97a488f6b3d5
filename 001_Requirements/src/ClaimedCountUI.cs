using UnityEngine;

// 메인 메뉴의 받을 수 있는 업적 보상 수 표시. 0 이면 숨긴다
public class ClaimedCountUI : MonoBehaviour
{
	public MainMenuScene m_FriendScene;
	private UILabel m_CountLabel;

	void Awake()
	{
		m_CountLabel = GetComponentInChildren<UILabel>();
	}

	public int Count {
		set {
			m_CountLabel.text = value.ToString();
			gameObject.SetActive(value > 0);
		}
	}
}
