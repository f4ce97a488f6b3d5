/*
 * Tracks the player's weekly challenge. Starting it fixes a seven-day window that begins on a
 * Saturday and picks one concrete reward for each tier of the description. Tokens added through
 * AddToken move the player past tier thresholds, and the count of claimed tiers ensures each tier
 * is granted once. The time queries all measure against endTime. The state is saved and restored
 * as binary in a fixed field order.
 */
using UnityEngine;
using System.IO;
using System;

public class WeeklyChallenge : Item.BaseItem
{
	public DateTime startTime;
	private int _tokens;
	private int _claimedRewards;
	public ChallengeRewardItem[] rewardItems;

	public WeeklyChallenge (WeeklyChallengeDescription description) : base (description)
	{
	}

	public WeeklyChallengeDescription weeklyChallengeDescription {
		get {
			return description as WeeklyChallengeDescription;
		}
	}

	public bool TryToStart (DateTime nowTime)
	{
		WeeklyChallengeTimeDescription activeTime = weeklyChallengeDescription.GetActiveTime (nowTime);

		if (activeTime != null) {
			// startTime is midnight on the Saturday of the current week; for example, a Wednesday
			// gives the Saturday four days earlier.
			startTime = activeTime.GetFirstDayInWeek (nowTime);

			rewardItems = new ChallengeRewardItem[weeklyChallengeDescription.rewards.Count];
		
			for (int i = 0; i < weeklyChallengeDescription.rewards.Count; i ++) {
				// A tier whose pick returns null keeps a null slot and grants nothing.
				ChallengeRewardItemDescription item = weeklyChallengeDescription.rewards [i].PickItem ();

				if (item != null) {
					rewardItems [i] = item.CreateChallengeRewardItem ();
				}
			}

			return true;
		}

		return false;
	}

	public int tokens {
		get {
			return _tokens;
		}
	}

	public int claimedRewards {
		get {
			return _claimedRewards;
		}
	}

	public void AddToken (int tokenToAdd)
	{
		_tokens += tokenToAdd;

		int rewardIndex = GetRewardIndex (tokens);

		// Grants every tier that has been reached but not yet claimed. With thresholds 10, 25 and
		// 50 and nothing claimed, adding 30 tokens gives index 1, grants tiers 0 and 1, and sets
		// the claimed count to 2; adding 5 more tokens then grants nothing.
		for (int i = claimedRewards; i < rewardIndex + 1; i ++) {
			if (rewardItems [i] != null) {
				addReward (rewardItems [i]);
			}
		}

		_claimedRewards = rewardIndex + 1;
	}

	public int GetRewardIndex (int tokens)
	{
		// Scanning from the last tier down returns the highest index whose threshold is met, or -1
		// when none is.
		for (int i = weeklyChallengeDescription.rewards.Count - 1; i >= 0; i --) {
			ChallengeRewardDescription reward = weeklyChallengeDescription.rewards [i];

			if (tokens >= reward.tokens) {
				return i;
			}
		}

		return -1;
	}

	private void addReward (ChallengeRewardItem rewardItem)
	{
		MysteryBoxDescription mysteryBoxDescription = rewardItem.itemDescription as MysteryBoxDescription;
	
		// A mystery box reward is replaced in place by the item it rolls, so its description and
		// count change before granting.
		if (mysteryBoxDescription != null) {
			ChallengeRewardItem mysteryBoxItem = mysteryBoxDescription.PickItem ();
			rewardItem.itemDescriptionLoader.SetDescription (mysteryBoxItem.itemDescription);
			rewardItem.count = mysteryBoxItem.count;
		}

		for (int i = 0; i < rewardItem.count; i ++) {
			// Each unit is first offered to ConsumeItem, and only when that returns false is a new
			// item added to the player.
			if (!rewardItem.itemDescription.ConsumeItem (MainController.instance.localPlayer)) {
				MainController.instance.localPlayer.AddItem(rewardItem.itemDescription.CreateItem ());
			}
		}
	}

	public bool IsExpired (DateTime nowTime)
	{
		return nowTime >= endTime;
	}

	public bool IsCompleted ()
	{
		return tokens >= weeklyChallengeDescription.tokenCount;
	}

	public DateTime endTime {
		get {
			return startTime.AddDays (7f);
		}
	}

	public int GetDaysLeft (DateTime nowTime)
	{
		// Truncates toward zero, so 2.9 days left gives 2, and the value turns negative after
		// expiry.
		return (int)(endTime - nowTime).TotalDays;
	}

	public TimeSpan GetTimeLeft (DateTime nowTime)
	{
		return endTime - nowTime;
	}

	public int GetTokensToNextReward ()
	{
		int rewardIndex = GetRewardIndex (tokens);

		// With thresholds 10, 25 and 50 and 12 tokens, this returns 13. Below the first tier,
		// index -1 targets tier 0, so 3 tokens returns 7. Past the last tier, it returns 0.
		if (rewardIndex < weeklyChallengeDescription.rewards.Count - 1) {
			return weeklyChallengeDescription.rewards [rewardIndex + 1].tokens - tokens;
		}

		return 0;
	}

	public override void ReadSaveData (BinaryReader reader)
	{
		// Fields are read in exactly the order WriteSaveData writes them, so changing one side
		// without the other misaligns every later value.
		startTime = Utils.BinarySaveUtils.ReadDateTime (reader);
		_tokens = reader.ReadInt32 ();
		_claimedRewards = reader.ReadInt32 ();

		int rewardLength = reader.ReadInt32 ();

		rewardItems = new ChallengeRewardItem[rewardLength];

		for (int i = 0; i < rewardLength; i ++) {
			rewardItems[i] = new ChallengeRewardItem ();
			rewardItems [i].ReadSaveData (reader);
			// 보상이 없는 칸은 개수 0으로 저장된다
			if (rewardItems [i].count == 0) {
				rewardItems [i] = null;
			}
		}
	}

	public override void WriteSaveData (BinaryWriter writer)
	{
		Utils.BinarySaveUtils.WriteDateTime (startTime, writer);
		writer.Write (tokens);
		writer.Write (claimedRewards);
		writer.Write (rewardItems.Length);

		for (int i = 0; i < rewardItems.Length; i ++) {
			if (rewardItems [i] == null) {
				// An empty slot is written as two zero Int32 values. These must take the same
				// bytes as a saved reward with a count of zero, or loading goes out of step.
				writer.Write (0);
				writer.Write (0);
			} else {
				rewardItems [i].WriteSaveData (writer);
			}
		}
	}
}
