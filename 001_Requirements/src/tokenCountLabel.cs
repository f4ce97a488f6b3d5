/*
 * Shows the player's token count on the attached UILabel and updates it from MainGame's
 * tokenCountUpdated event until destroyed.
 */
using UnityEngine;

public class tokenCountLabel : MonoBehaviour 
{
    UILabel label;
    // Use this for initialization
    void Start()
    {
        label = GetComponent<UILabel>();
        label.text = DataManager.Inst.PlayerData.user_data.token.ToString();

        MainGame.instance.tokenCountUpdated += tokenCountUpdated;
    }

    void tokenCountUpdated(int token)
    {
        SetTokenCount(token);
    }

    void SetTokenCount(int token)
    {
        // Displays the event value added to the stored count; for example, 3 with 10 stored shows
        // 13.
        label.text = (token + DataManager.Inst.PlayerData.user_data.token).ToString();
    }

    public void  OnDestroy()
    {
        MainGame.instance.tokenCountUpdated -= tokenCountUpdated;
    }
}
