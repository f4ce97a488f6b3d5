/*
 * Chooses the player's weekly challenge and keeps it current. Descriptions are loaded once from
 * the description database and cached. A dated challenge that is active now wins over the default
 * one, which has no time windows. UpdateWeeklyChallenge removes an expired challenge from the
 * player and starts a new one for the current local time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WeeklyChallengeDatabase : Description
{
	/// <summary>
	/// Filled on the first access of weeklyChallengeDescriptions and reused afterwards; setting it
	/// to null forces a reload.
	/// </summary>
	public static List<WeeklyChallengeDescription> _weeklyChallengeDescriptions;
	
	public WeeklyChallengeDatabase ()
	{
	}

	public static List<WeeklyChallengeDescription> weeklyChallengeDescriptions {
		get {
			if (_weeklyChallengeDescriptions == null) {
				_weeklyChallengeDescriptions = DescriptionDatabase.FindDescriptions <WeeklyChallengeDescription>();
			}

			return _weeklyChallengeDescriptions;
		}
	}

	public static WeeklyChallengeDescription GetActiveChallengeDescription (DateTime dateTime)
	{
		WeeklyChallengeDescription defaultChallenge = GetDefaultChallenge ();

		foreach (WeeklyChallengeDescription weeklyChallengeDescription in weeklyChallengeDescriptions) {
			// The first active dated challenge in list order wins. The default is skipped here
			// because it is active at every date.
			if (weeklyChallengeDescription != defaultChallenge && weeklyChallengeDescription.IsActive (dateTime)) {
				return weeklyChallengeDescription;
			}
		}

		// Null when there is neither an active dated challenge nor a default.
		return defaultChallenge;
	}

	public static WeeklyChallengeDescription GetDefaultChallenge ()
	{
		foreach (WeeklyChallengeDescription weeklyChallengeDescription in weeklyChallengeDescriptions) {
			if (weeklyChallengeDescription.IsDefault ()) {
				return weeklyChallengeDescription;
			}
		}

		return null;
	}

	public static WeeklyChallenge GetActiveWeeklyChallenge (LocalPlayer localPlayer)
	{
		// The as cast yields null when the lookup finds nothing or the item found is not a
		// WeeklyChallenge.
		return localPlayer.FindItemWithDescriptionType <WeeklyChallengeDescription>() as WeeklyChallenge;
	}

	public static WeeklyChallenge UpdateWeeklyChallenge (LocalPlayer localPlayer)
	{	
		DateTime nowTime = DateTime.Now;
		WeeklyChallenge weeklyChallenge = GetActiveWeeklyChallenge (localPlayer);
		
		if (weeklyChallenge != null) {
			if (weeklyChallenge.IsExpired (nowTime)) {
				localPlayer.RemoveItem (weeklyChallenge);
				
				weeklyChallenge = null;
			}
		}
		
		if (weeklyChallenge == null) {
			WeeklyChallengeDescription weeklyChallengeDescription = GetActiveChallengeDescription (nowTime);
			
			if (weeklyChallengeDescription != null) {
				weeklyChallenge = weeklyChallengeDescription.CreateWeeklyChallenge ();
				
				// If TryToStart fails, the new challenge is not added to the player but is still
				// returned.
				if (weeklyChallenge.TryToStart (nowTime)) {
					localPlayer.AddItem (weeklyChallenge);
				}
			}
		}

		return weeklyChallenge;
	}
}
