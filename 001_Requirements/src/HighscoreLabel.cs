/*
 * Shows the tour high score on the attached UILabel, starting from the saved value and then
 * following MainGame's maximumScoreUpdated events until destroyed.
 */
using UnityEngine;

public class HighscoreLabel : MonoBehaviour 
{
    UILabel label;
	// Use this for initialization
	void Start () 
    {
        label = GetComponent<UILabel>();

        MainGame.instance.maximumScoreUpdated += OnMaximumScoreUpdated;
        OnMaximumScoreUpdated(DataManager.Inst.PlayerData.user_data.highscore_tour);
	}

    void OnMaximumScoreUpdated(int _score)
    {
        label.text = _score.ToString();
    }

    public void  OnDestroy()
    {
        MainGame.instance.maximumScoreUpdated -= OnMaximumScoreUpdated;
    }
}
