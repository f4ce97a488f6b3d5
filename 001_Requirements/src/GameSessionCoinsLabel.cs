/*
 * Shows the fish score on the attached UILabel. It fills the label from MainGame.instance at Start
 * and rewrites it on each fishScoreUpdated event, then detaches in OnDestroy.
 */
using UnityEngine;

public class GameSessionCoinsLabel : MonoBehaviour 
{
    UILabel label;
    // Use this for initialization
    void Start()
    {
        label = GetComponent<UILabel>();
        this.SetFishCount(MainGame.instance.fishScore);

        MainGame.instance.fishScoreUpdated += OnfishScoreUpdated;
    }

    void OnfishScoreUpdated(int fishScore)
    {
        SetFishCount(fishScore);
    }

    void SetFishCount(float fishScore)
    {
        label.text = fishScore.ToString();
    }

    public void  OnDestroy()
    {
        MainGame.instance.fishScoreUpdated -= OnfishScoreUpdated;
    }
}
