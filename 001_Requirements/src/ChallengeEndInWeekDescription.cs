/*
 * Works out a weekly challenge's start from a configured end date. GetFirstDayInWeek finds the
 * week containing that date, and the result is moved back by weeks - 1 whole weeks, so the end
 * date falls in the last week. A year of 0 makes the date repeat yearly, using the given time's
 * year or the year before.
 */
using System;
using System.Xml;

/// <summary>
/// Challenge end in week description.
/// </summary>
public class ChallengeEndInWeekDescription : WeeklyChallengeTimeDescription
{
    public int endYear;
    public int endMonth;
    public int endDay;

    public ChallengeEndInWeekDescription()
    {
    }

    public override void InitializeFromXml(XmlElement element)
    {
        base.InitializeFromXml(element);
        // Month and day must be given, because their fallback of 0 makes the DateTime constructor
        // throw ArgumentOutOfRangeException.
        endYear = ParseIntXmlAttribute(element, "year", 0);
        endMonth = ParseIntXmlAttribute(element, "month", 0);
        endDay = ParseIntXmlAttribute(element, "day", 0);
    }

    public override DateTime GetStartTime(DateTime dateTime)
    {
        int currentEndYear = endYear;

        if (currentEndYear == 0)
        {
            currentEndYear = dateTime.Year;
        }

        // Example: with weeks set to 3, the week start moves back (3 - 1) * 7 = 14 days.
        DateTime currentEnd = GetFirstDayInWeek(new DateTime(currentEndYear, endMonth, endDay)).AddDays(-(weeks - 1) * 7);

        // For a yearly date, a time before this year's start belongs to last year's occurrence, so
        // the start is recomputed one year earlier.
        if (endYear == 0 && dateTime < currentEnd)
        {
            currentEnd = GetFirstDayInWeek(new DateTime(currentEndYear - 1, endMonth, endDay)).AddDays(-(weeks - 1) * 7);
        }

        return currentEnd;
    }
}
