/*
 * Shows MainGame's fish count on the attached UILabel, set once at Start and again on each
 * fishCountUpdated event; OnDestroy removes the handler.
 */
using UnityEngine;

public class fishCountLabel : MonoBehaviour 
{
    UILabel label;
    // Use this for initialization
    void Start()
    {
        label = GetComponent<UILabel>();
        this.SetFishCount(MainGame.instance.fishCount);

        MainGame.instance.fishCountUpdated += fishCountUpdated;
    }

    void fishCountUpdated(int fishScore)
    {
        SetFishCount(fishScore);
    }

    void SetFishCount(float fishScore)
    {
        label.text = fishScore.ToString();
    }

    public void  OnDestroy()
    {
        MainGame.instance.fishCountUpdated -= fishCountUpdated;
    }
}
