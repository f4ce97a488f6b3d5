/*
 * A one-week window starting on the Saturday of any given date, so it always contains that date.
 */
using UnityEngine;
using System;

public class WeeklyChallengeAnyTimeDescription : WeeklyChallengeTimeDescription
{
	public WeeklyChallengeAnyTimeDescription ()
	{
		weeks = 1;
	}

	public override DateTime GetStartTime (DateTime dateTime)
	{
		return GetFirstDayInWeek (dateTime);
	}
}
