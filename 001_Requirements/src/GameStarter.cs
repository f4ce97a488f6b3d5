/*
 * When Unity starts this component, startup is handed to Global.Inst.Start; QuitGame shows the
 * global loading UI.
 */
using UnityEngine;

public class GameStarter : MonoBehaviour
{
	private const string QUITGAME_MESSAGE = "슈퍼펭귄을 종료하시겠습니까?";
	
	private void Start()
	{
		Global.Inst.Start();
	}

	private void QuitGame(bool quit)
	{
		Global.Inst.LoadingUI.Show(true);
	}
}
