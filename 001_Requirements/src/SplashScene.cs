/*
 * After a 0.5 s delay, hides the splash object, marks the logo as shown and starts the login
 * scene. The flag makes any later DelayLoadLoginMenu call do nothing. Invoke finds LoadLoginMenu
 * by its name string.
 */
using UnityEngine;

public class SplashScene : MonoBehaviour
{

	public void DelayLoadLoginMenu()
	{
		if(!Global.Inst.isShowLogo)
			Invoke("LoadLoginMenu", 0.5f);
	}
	
	private void LoadLoginMenu()
	{
		gameObject.SetActive(false);
		Global.Inst.isShowLogo = true;
		Global.Inst.LoginSceneStart();
	}



}
