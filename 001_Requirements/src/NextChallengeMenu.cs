/*
 * Shows the weekly challenge that follows the current one. It looks up the description active at
 * the current challenge's end time and shows its title and token icon. It also shows a countdown
 * to that end time in days, or in hours when less than a day remains. The token icon container is
 * emptied before each show and on disable.
 */
using UnityEngine;
using System;

public class NextChallengeMenu : MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel timeLeftLabel;
	public Transform tokenIconContainer;

	private WeeklyChallengeDescription nextWeeklyChallengeDescription;

	void Awake()
	{
	}
	
	void Start () 
	{
	}
	
	void OnEnable()
	{
		AnalyticManager.LogScreen("Challenge Screen");
	}
	
	void OnDisable()
	{
		Utils.GameObjectUtils.DestroyAllChildren(tokenIconContainer);
	}
	
	public MenuBase menuBase
	{
		get
		{
			return GetComponent<MenuBase>();
		}
	}
	
	public void ShowNextWeeklyChallenge(WeeklyChallenge currentWeeklyChallenge)
	{
		nextWeeklyChallengeDescription = WeeklyChallengeDatabase.GetActiveChallengeDescription(currentWeeklyChallenge.endTime);
		titleLabel.text = Utils.LocalizationUtils.Get(nextWeeklyChallengeDescription.title);
		
		timeLeftLabel.gameObject.SetActive(true);
		// Counts down to the current challenge's end, the same time used to look up the next
		// description. Hours are clamped at zero once that time has passed.
		TimeSpan timeLeft = currentWeeklyChallenge.endTime - DateTime.Now;
		int days = (int)(timeLeft.TotalDays);
		if (days <= 0)
		{
			Utils.LocalizationUtils.SetReplacementText("hours", Math.Max((int)timeLeft.TotalHours,0).ToString());
			timeLeftLabel.text = Utils.LocalizationUtils.Get("NextChallengeInHours");
		}
		else
		{
			Utils.LocalizationUtils.SetReplacementText("days", days.ToString());
			timeLeftLabel.text = Utils.LocalizationUtils.Get("NextChallengeInDays");
		}
		
		Utils.GameObjectUtils.DestroyAllChildren(tokenIconContainer);
		GameObjectDatabase.instance.InstantiateGameObject(nextWeeklyChallengeDescription.tokenIcon, tokenIconContainer);
		
		menuBase.Activate();
	}
}
