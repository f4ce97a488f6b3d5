using UnityEngine;

// 게임 중 일시정지 메뉴: 계속하기 버튼은 카운트다운을 거쳐 게임을 다시 돌린다
public class PauseMenu : MenuBase
{
	public GameObject resumeButton;

	private void Awake()
	{
		UIEventListener.Get(resumeButton).onClick += OnResume;
	}

	private void OnResume(GameObject go)
	{
		Deactivate();
		MainGame.instance.ResumePausedGame();
	}
}
