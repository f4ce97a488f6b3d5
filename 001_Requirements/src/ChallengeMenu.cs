/*
 * Shows the active weekly challenge and animates newly earned tokens into it.
 * ShowActiveWeeklyChallenge stores the challenge and the pending token count, fills the labels,
 * reward slots and token icon, activates the menu and starts AddTokens. That coroutine raises a
 * fractional display count frame by frame and commits whole tokens to the challenge. When a reward
 * threshold is crossed, it waits for the reveal object to deactivate itself and then marks the
 * slot claimed. The OK button stays hidden until the pending tokens run out or the challenge
 * completes.
 */
using UnityEngine;
using System;
using System.Collections;

public class ChallengeMenu : MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel instructionLabel;
	public UILabel timeLeftLabel;
	public UILabel tokensLeftLabel;
	public ChallengeRewardEntry[] challengeRewardEntries;
	public GameObject progressBar;
	public ChallengeMysteryBoxOpen challengeMysteryBoxOpen;
	public ChallengeMysteryBoxOpen challengeItemOpen;
	public Transform tokenIconContainer;
	public AudioClip rewardAudioClip;
	public GameObject okButton;

	private WeeklyChallenge weeklyChallenge;
	private int tokensToAdd;
	/// <summary>
	/// Fractional token count drawn on the bar; it runs ahead of weeklyChallenge.tokens during the
	/// animation and is snapped back once no tokens remain pending.
	/// </summary>
	private float displayTokens;
	/// <summary>
	/// Display tokens gained per second, capped at one per frame in AddTokens.
	/// </summary>
	private float addTokenSpeed = 8f;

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

	public void ShowActiveWeeklyChallenge(WeeklyChallenge weeklyChallenge, int tokensToAdd)
	{
		this.weeklyChallenge = weeklyChallenge;
		this.tokensToAdd = tokensToAdd;
		this.displayTokens = weeklyChallenge.tokens;
		RefreshLabels();
		for (int i=0; i < challengeRewardEntries.Length; i++)
		{
			// Slot i counts as claimed when more than i rewards have been claimed; for example,
			// claimedRewards 2 marks slots 0 and 1. rewardItems must have at least as many items
			// as there are slots.
			challengeRewardEntries[i].SetChallengeRewardItem(weeklyChallenge.rewardItems[i], weeklyChallenge.claimedRewards > i);
		}



		Utils.GameObjectUtils.DestroyAllChildren(tokenIconContainer);
		GameObjectDatabase.instance.InstantiateGameObject(weeklyChallenge.weeklyChallengeDescription.tokenIcon, tokenIconContainer);

		okButton.SetActive(tokensToAdd == 0);

		RefreshProgress();

		menuBase.Activate();

		StartCoroutine(AddTokens());
	}

	public void RefreshLabels()
	{
		titleLabel.text = Utils.LocalizationUtils.Get(weeklyChallenge.weeklyChallengeDescription.title);

		instructionLabel.gameObject.SetActive(true);
		Utils.LocalizationUtils.SetReplacementText("tokenName", Utils.LocalizationUtils.Get(weeklyChallenge.weeklyChallengeDescription.tokenName));
		instructionLabel.text = Utils.LocalizationUtils.Get("CollectTokensToWin");

		timeLeftLabel.gameObject.SetActive(true);
		TimeSpan timeLeft = weeklyChallenge.GetTimeLeft(DateTime.Now);
		int days = (int)(timeLeft.TotalDays);
		// Under one full day (TotalDays truncates toward zero) the label shows hours instead,
		// clamped at zero once the time has passed. For example, 30 hours left shows 1 day and 20
		// hours shows 20 hours.
		if (days <= 0)
		{
			Utils.LocalizationUtils.SetReplacementText("hours", Math.Max((int)timeLeft.TotalHours,0).ToString());
			timeLeftLabel.text = Utils.LocalizationUtils.Get("ChallengeHoursLeft");
		}
		else
		{
			Utils.LocalizationUtils.SetReplacementText("days", days.ToString());
			timeLeftLabel.text = Utils.LocalizationUtils.Get("ChallengeDaysLeft");
		}
	}

	public void RefreshProgressBar()
	{
		// Each reward threshold owns an equal share of the bar. A full share is added for every
		// threshold reached, then a partial share for progress toward the next one. For example,
		// thresholds 10, 20 and 40 with 25 display tokens give 1/3 + 1/3 + 1/3 * 5/20 = 0.75.
		float rewardWidth = 1.0f/weeklyChallenge.weeklyChallengeDescription.rewards.Count;
		float barFillAmount = 0;
		int tokenBarAmount = 0;
		foreach(var reward in weeklyChallenge.weeklyChallengeDescription.rewards)
		{
			if(displayTokens >= reward.tokens)
			{
				barFillAmount += rewardWidth;
				tokenBarAmount = reward.tokens;
			}
			else
			{
				barFillAmount += rewardWidth * (displayTokens-tokenBarAmount)/(reward.tokens-tokenBarAmount);
				break;
			}
		}
		// The fill is applied as the bar's vertical scale, and MarkAsChanged makes NGUI redraw the
		// sprite.
		progressBar.transform.localScale = new Vector3(1.0f, barFillAmount, 1.0f);
		UISprite sprite = progressBar.GetComponentInChildren<UISprite>();
		if (sprite != null)
			sprite.MarkAsChanged();
	}

	public void RefreshProgress()
	{
		RefreshProgressBar();
		if (weeklyChallenge.IsCompleted())
		{
			tokensLeftLabel.text = Utils.LocalizationUtils.Get("ChallengeCompleted");
		}
		else
		{
			Utils.LocalizationUtils.SetReplacementText("tokens", weeklyChallenge.GetTokensToNextReward().ToString());
			tokensLeftLabel.text = Utils.LocalizationUtils.Get("TokensToNextReward");
		}
	}

	private IEnumerator AddTokens()
	{
		while(tokensToAdd > 0 && !weeklyChallenge.IsCompleted()) 
		{
			yield return null;
			// Mathf.Min with a single argument returns that value unchanged, so the per-frame cap
			// comes from the check that follows.
			float addTokens = Mathf.Min(Time.deltaTime*addTokenSpeed);
			if (addTokens > 1)
				addTokens = 1;
			displayTokens += addTokens;
			// The reward after the current index is looked up before tokens are committed, so it
			// is the reward being approached. Its type decides between the mystery box reveal and
			// the plain item reveal.
			int rewardIndex = weeklyChallenge.GetRewardIndex(weeklyChallenge.tokens);
            MysteryBoxDescription mysteryBoxDescription = weeklyChallenge.rewardItems[rewardIndex+1].itemDescription as MysteryBoxDescription;
			// Only the whole-token lead of the display is committed, and never more than remains
			// pending. For example, display 7.4 with 5 committed and 3 pending commits 2.
			int addTokensInt = Mathf.Min((int)displayTokens-weeklyChallenge.tokens, tokensToAdd);
			tokensToAdd -= addTokensInt;
			weeklyChallenge.AddToken(addTokensInt);
			int newRewardIndex = weeklyChallenge.GetRewardIndex(weeklyChallenge.tokens);
			if(newRewardIndex>rewardIndex)
			{
				if (rewardAudioClip != null)
					NGUITools.PlaySound(rewardAudioClip);
				if(mysteryBoxDescription != null)
				{
					challengeMysteryBoxOpen.ShowMysteryBox(mysteryBoxDescription, weeklyChallenge.rewardItems[newRewardIndex]);
					// Yielding on the wait coroutine pauses token adding until the reveal object
					// deactivates itself when its animation ends.
					yield return StartCoroutine(WaitForMysteryBoxOpenToFinish());
				}
				else
				{
					challengeItemOpen.ShowRewardItem(weeklyChallenge.rewardItems[newRewardIndex]);
					yield return StartCoroutine(WaitForChallengeItemOpenToFinish());
				}
				challengeRewardEntries[newRewardIndex].SetClaimed();
				AnalyticManager.LogEvent("ChallengeComplete"+newRewardIndex);
			}
			if(tokensToAdd==0)
				displayTokens = weeklyChallenge.tokens;
			RefreshProgress();
		}
		if(weeklyChallenge.IsCompleted())
		{
			RefreshLabels();
		}
		okButton.SetActive(true);
	}

	private IEnumerator WaitForMysteryBoxOpenToFinish()
	{
		while(true)
		{
			if (!challengeMysteryBoxOpen.gameObject.activeSelf)
				break;
			yield return null;
		}
	}

	private IEnumerator WaitForChallengeItemOpenToFinish()
	{
		while(true)
		{
			if (!challengeItemOpen.gameObject.activeSelf)
				break;
			yield return null;
		}
	}
}
