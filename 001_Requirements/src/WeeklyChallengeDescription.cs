/*
 * Describes a weekly challenge read from XML: display text, token settings, an ordered list of
 * reward tiers, and the time windows in which it runs. A description with no time windows is the
 * default and is active at every date through a fresh one-week window that starts on a Saturday.
 * WeeklyChallenge instances created here read their tiers and token goal from this object.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class WeeklyChallengeDescription : Description
{
	public string title;
	public string description;
	public string tokenName;
	public string tokenIcon;
	public string tokenPrefab;
	public float tokenFrequency;
	public List<ChallengeRewardDescription> rewards;
	public List<WeeklyChallengeTimeDescription> times;
	
	public WeeklyChallengeDescription()
	{
	}
	
	public override void InitializeFromXml(XmlElement element)
	{
		base.InitializeFromXml(element);

		title = ParseStringXmlAttribute (element, "title", null);
		description = ParseStringXmlAttribute (element, "description", null);
		tokenName = ParseStringXmlAttribute (element, "tokenName", null);
		tokenIcon = ParseStringXmlAttribute (element, "tokenIcon", null);
		tokenPrefab = ParseStringXmlAttribute (element, "tokenPrefab", null);
		tokenFrequency = ParseFloatXmlAttribute (element, "tokenFrequency", 0f);
		
		rewards = new List<ChallengeRewardDescription> ();
		
		XmlElement rewardsElement = element ["rewards"];
		
		if (rewardsElement != null) {
			// GetElementsByTagName searches all descendants, so reward elements nested deeper than
			// one level are also collected, in document order.
			foreach (XmlElement rewardElement in rewardsElement.GetElementsByTagName ("reward")) {
				ChallengeRewardDescription rewardDescription = new ChallengeRewardDescription ();
				
				rewardDescription.InitializeFromXml (rewardElement);
				rewards.Add (rewardDescription);
			}
		}

		rewards.TrimExcess ();

		times = new List<WeeklyChallengeTimeDescription> ();

		XmlElement timesElement = element ["times"];

		if (timesElement != null) {
			// Only direct children named startInWeek or endInWeek become time windows; other
			// elements and text nodes are ignored.
			foreach (XmlNode node in timesElement) {
				XmlElement timeElement = node as XmlElement;

				if (timeElement != null) {
					WeeklyChallengeTimeDescription timeDescription = null;

					if (timeElement.Name == "startInWeek") {
						timeDescription = new ChallengeStartInWeekDescription ();
					} else if (timeElement.Name == "endInWeek") {
						timeDescription = new ChallengeEndInWeekDescription ();
					}

					if (timeDescription != null) {
						timeDescription.InitializeFromXml (timeElement);
						times.Add (timeDescription);
					}
				}
			}
		}

		times.TrimExcess ();
	}

	public int tokenCount {
		get {
			// The goal is the last tier's threshold; an empty reward list makes this throw
			// ArgumentOutOfRangeException.
			return rewards [rewards.Count - 1].tokens;
		}
	}

	public bool IsDefault ()
	{
		return times.Count == 0;
	}

	/// <summary>
	/// Returns the first window, in XML order, that contains the date, or null. The default gets a
	/// new always-active window on each call.
	/// </summary>
	public WeeklyChallengeTimeDescription GetActiveTime (DateTime dateTime)
	{
		if (IsDefault ()) {
			return new WeeklyChallengeAnyTimeDescription ();
		} else {
			foreach (WeeklyChallengeTimeDescription timeDescription in times) {
				if (timeDescription.IsTimeActive (dateTime)) {
					return timeDescription;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Gives the same answer as a non-null GetActiveTime without building a window for the default.
	/// </summary>
	public bool IsActive (DateTime dateTime)
	{
		if (IsDefault ()) {
			return true;
		} else {
			foreach (WeeklyChallengeTimeDescription timeDescription in times) {
				if (timeDescription.IsTimeActive (dateTime)) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	public override Item.BaseItem CreateItem()
	{
		return new WeeklyChallenge (this);
	}

	public WeeklyChallenge CreateWeeklyChallenge ()
	{
		return CreateItem() as WeeklyChallenge;
	}
}
