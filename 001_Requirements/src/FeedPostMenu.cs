/*
 * Popup menu that presents a newly unlocked penguin. Enabling it logs an analytics screen view.
 * SetPenguin fills the icon, name and ability parts and plays the optional sound, and TryPostFeed
 * simply closes the menu. Both completion handlers take an error string and a result object:
 * OnComplete records a success or failure analytics event, and OnPublishComplete only logs the
 * result when debugging is on.
 */
using UnityEngine;
public class FeedPostMenu : MenuBase 
{
    public UISprite pengiunIconSprite;
    public UICheckbox shareCheckbox;
    public PenguinDescription penguinDescription;
    public UILabel nameLabel;
    private bool posted = false;
    public AudioClip soundEffect;

    public UILabel abilityName;
    public UISprite iconSprite;

    void OnEnable()
    {
        AnalyticManager.LogScreen("Penguin Unlocked Popup");
    }

    public void SetPenguin(PenguinDescription penguinDescription)
    {
        this.penguinDescription = penguinDescription;
        pengiunIconSprite.spriteName = penguinDescription.iconName;
        pengiunIconSprite.MakePixelPerfect();
        nameLabel.text = penguinDescription.name;
        // An empty ability text hides the ability icon's object; any other text shows it and fills
        // its label and sprite.
        if(penguinDescription.abillityText == string.Empty)
        {
            iconSprite.gameObject.SetActive(false);
            
        }
        else
        {
            iconSprite.gameObject.SetActive(true);
    
            abilityName.text = penguinDescription.abillityText;
            iconSprite.spriteName = penguinDescription.abillityIconName;
            iconSprite.MakePixelPerfect();
        }

        if (soundEffect != null)
        {
            NGUITools.PlaySound(soundEffect);
        }
    }

    public void TryPostFeed()
    {
        this.Deactivate();
    }

    private void OnPublishComplete(string error, object obj) 
    {
        if (GameConstants.DEBUG)
        {
            DebugUtils.Log("******************* OnPublishComplete");
            ResultLogger.logObject(obj);
        }

    }
    
    public void OnComplete(string error, object obj)
    {
        if (string.IsNullOrEmpty(error))
        {
            AnalyticManager.LogEvent("PenguinUnlockFeedSharedSuccess");
        }
        else
        {
            AnalyticManager.AddEventParam("Error", error);
            AnalyticManager.LogEvent("PenguinUnlockFeedSharedFailed");
        }
    }
}
