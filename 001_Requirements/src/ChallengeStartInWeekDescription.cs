/*
 * Works out the start of a weekly challenge from a configured start date. It returns the first day
 * of the week containing that date, as given by GetFirstDayInWeek. A year of 0 makes the date
 * recur each year: the given time's year is used, or the previous year when the time falls before
 * that year's start.
 */
using System;
using System.Xml;

/// <summary>
/// Challenge start in week description.
/// </summary>
public class ChallengeStartInWeekDescription : WeeklyChallengeTimeDescription
{
    public int startYear;
    public int startMonth;
    public int startDay;

    public ChallengeStartInWeekDescription()
    {
    }

    public override void InitializeFromXml(XmlElement element)
    {
        base.InitializeFromXml(element);
        // Month and day must be given, because their fallback of 0 makes the DateTime constructor
        // throw ArgumentOutOfRangeException.
        startYear = ParseIntXmlAttribute(element, "year", 0);
        startMonth = ParseIntXmlAttribute(element, "month", 0);
        startDay = ParseIntXmlAttribute(element, "day", 0);
    }

    public override DateTime GetStartTime(DateTime dateTime)
    {
        int currentStartYear = startYear;

        if (currentStartYear == 0)
        {
            currentStartYear = dateTime.Year;
        }

        DateTime currentStart = GetFirstDayInWeek(new DateTime(currentStartYear, startMonth, startDay));

        // Example: with a yearly date in March and a time in January, this year's start is still
        // ahead, so last March's week start is returned.
        if (startYear == 0 && dateTime < currentStart)
        {
            currentStart = GetFirstDayInWeek(new DateTime(currentStartYear - 1, startMonth, startDay));
        }

        return currentStart;
    }
}
