/*
 * Shows a sliding banner for each completed achievement, one at a time. LatedStart subscribes to
 * the achievement manager's completion event, records the banner's resting position and hides it.
 * Each completion is appended to a queue, and only an add that makes the queue length one starts
 * the ShowAchievement coroutine. That coroutine fills the labels and icon, slides the banner in
 * and back out, then removes its entry and either shows the next queued one or hides the banner.
 * LatedStart must run before the first notification, or defaultLocalPosition is still
 * Vector3.zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Achievements.Descriptions;
using Utils;

public class AchievementNotification : MonoBehaviour
{
    /// <summary>
    /// Local Y the banner slides to; x and z are kept from the resting position.
    /// </summary>
    public float targetY;
    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public UISprite iconSprite;
    Transform cachedTransform;
    Vector3 defaultLocalPosition;
    /// <summary>
    /// Index 0 is the entry currently on screen; it stays in the list until its coroutine finishes,
    /// so the count includes the visible one.
    /// </summary>
    public List<AchievementDescription> achievementDescriptionQueue = new List<AchievementDescription>();

    public void LatedStart()
    {
        MainController.instance.achievementManager.achievementCompleted += OnAchievementCompleted;
        cachedTransform = transform;
        defaultLocalPosition = cachedTransform.localPosition;
        gameObject.SetActive(false);
    }
    
    public void removeAchievement()
    {
        MainController.instance.achievementManager.achievementCompleted -= OnAchievementCompleted;
    }

    private void OnAchievementCompleted(AchievementDescription achievementDescription)
    {
        AddCompletedAChievement(achievementDescription);
    }

    public void AddCompletedAChievement(AchievementDescription achievementDescription)
    {
        // Activated first because Unity cannot start a coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        achievementDescriptionQueue.Add(achievementDescription);

        // Two completions in one frame: the first add makes Count 1 and starts showing, the second
        // makes Count 2 and waits for the running coroutine to pick it up.
        if(achievementDescriptionQueue.Count == 1)
            StartCoroutine(ShowAchievement(achievementDescription));
    }

    IEnumerator ShowAchievement(AchievementDescription achievementDescription)
    {
        nameLabel.text = LocalizationUtils.Get(achievementDescription.title);
        descriptionLabel.text = LocalizationUtils.Get(achievementDescription.achievedDescription);
        iconSprite.spriteName = achievementDescription.iconName;
        Vector3 targetLocalPosition = defaultLocalPosition;
        targetLocalPosition.y = targetY;
        iTween.MoveTo(gameObject, iTween.Hash("position", targetLocalPosition, "islocal", true, "time", 0.500f, "easetype", iTween.EaseType.easeOutQuart));
        // This wait includes the 0.5 s slide-in, so the banner rests at targetY for about one
        // second.
        yield return new WaitForSeconds(1.5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", defaultLocalPosition, "islocal", true, "time", 0.500f, "easetype", iTween.EaseType.easeInQuart));
        yield return new WaitForSeconds(0.5f);
        achievementDescriptionQueue.Remove(achievementDescription);
        if (achievementDescriptionQueue.Count > 0 ) 
            StartCoroutine(ShowAchievement(achievementDescriptionQueue[0]));
        else
            gameObject.SetActive(false);
    }
}
