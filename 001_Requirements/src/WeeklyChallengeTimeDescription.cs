/*
 * Base for a challenge time window that spans a whole number of weeks from a start date chosen by
 * the subclass. A date is active when it lies in the range from start up to, but not including,
 * start plus weeks times seven days.
 */
using System;
using System.Xml;

public abstract class WeeklyChallengeTimeDescription : Description {
	public int weeks;
	
	public WeeklyChallengeTimeDescription ()
	{
	}

	public override void InitializeFromXml (XmlElement element)
	{
		base.InitializeFromXml (element);
		
		// With the default of 0 weeks the window is empty, so the description is never active.
		weeks = ParseIntXmlAttribute (element, "weeks", 0);
	}

	public abstract DateTime GetStartTime (DateTime dateTime);
	
	public DateTime GetFirstDayInWeek (DateTime dateTime)
	{
		int startingDayOfTheWeek = (int)DayOfWeek.Saturday;

		int currentDayOfWeek = (int)dateTime.DayOfWeek;

		// Days before Saturday are shifted up a week so the subtraction always steps back:
		// Wednesday (3) becomes 10 and goes back 4 days, Sunday goes back 1, and Saturday stays
		// the same.
		if (currentDayOfWeek < startingDayOfTheWeek) {
			currentDayOfWeek += 7;
		}

		DateTime dateWithoutTime = new DateTime (dateTime.Year, dateTime.Month, dateTime.Day);

		return dateWithoutTime.AddDays (startingDayOfTheWeek - currentDayOfWeek);
	}

	public bool IsTimeActive (DateTime dateTime)
	{
		return GetStartTimeIfActive (dateTime) != null;
	}

	public DateTime? GetStartTimeIfActive (DateTime dateTime)
	{
		DateTime startTime = GetStartTime (dateTime);
		DateTime endTime = GetEndTimeFromStartTime (startTime);

		if (dateTime >= startTime && dateTime < endTime) {
			return startTime;
		}

		return null;
	}

	public DateTime GetEndTimeFromStartTime (DateTime startTime)
	{
		return startTime.AddDays (weeks * 7);
	}
}
