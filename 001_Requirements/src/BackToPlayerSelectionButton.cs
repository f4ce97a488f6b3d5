/*
 * Leaves the current scene for another root scene: guest logins go to the login scene and other
 * players to a menu scene. The coroutine makes the same choice after it shows the loading UI and
 * waits the given delay.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BackToPlayerSelectionButton : MonoBehaviour
{
	public void OnClick()
	{
		if (MainController.instance.isGuestLogin == true)
		{
			MainController.instance.SetRootScene("Scenes/LoginScene");
		}
		else
		{
			MainController.instance.SetRootScene("Scenes/MainMenuScene");
		}
	}

	private IEnumerator DelayChangeScene(float delay)
	{		
		Global.Inst.LoadingUI.Show( true );

		if( delay > 0 )
		{
			yield return new WaitForSeconds(delay);
		}

		Global.Inst.LoadingUI.Show( false );

		if (MainController.instance.isGuestLogin == true)
		{
			MainController.instance.SetRootScene( "Scenes/LoginScene" );
		}
		else
		{
			MainController.instance.SetRootScene( "Scenes/PlayerSelectionScene" );
		}
	}
}
