/*
 * Records IntroPlayed in Prefs, then switches to the player selection scene once introAnimation
 * stops playing.
 */
using UnityEngine;

public class StartGameIntroScene : MonoBehaviour {

  public Animation introAnimation;

	private void Start () {
    Prefs.SetValue("IntroPlayed", true);
	}
	
	public void Update () {
    if (!introAnimation.isPlaying) {
      MainController.instance.SetRootScene("Scenes/PlayerSelectionScene");
    }
	}
}
