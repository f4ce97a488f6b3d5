/*
 * Shows the player's walk speed, speed increase and distance travelled in black GUIText while the
 * game is playing, and clears the text otherwise. The component disables itself in Start when no
 * GUIText is attached.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class DebugText : MonoBehaviour   
{
	private string fpsString;
	private float lastTouchAngle;
	
	public float updateInterval = 0.5f;

	private void Awake()
	{
	}

	private void Start()
	{		
		if (!(bool)guiText)
		{			
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		
		guiText.material.color = Color.black;
	}

	private void Update()
	{	
		// When either reference is missing, the text keeps whatever it last showed.
		if (MainGame.instance != null && MainGame.instance.playerController != null) {
			if (MainGame.instance.IsGamePlaying ()) {
				guiText.text = "current speed :" + MainGame.instance.playerController.walkSpeed.ToString ()+"\n Increase Speed" + MainGame.instance.playerController.walkSpeedIncreaseSpeed.ToString()+ "\n distanceTravelled"+ MainGame.instance.levelContext.distanceTravelled.ToString();
			} else {
				guiText.text = string.Empty;
			}
		}
	}
}
