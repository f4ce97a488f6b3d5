/*
 * Analytic back end that forwards each call unchanged to the matching LocalyticsAndroid static
 * method: sessions, plain and attributed events, and screens.
 */
using System.Collections.Generic;

public class LocalyticAnalytic : Analytic
{
    public LocalyticAnalytic() { }

    public override void StartSession(string key)
    {
        LocalyticsAndroid.startSession(key);
    }

    public override void EndSession()
    {
        LocalyticsAndroid.endSession();
    }

    public override void LogEvent(string eventName)
    {
        LocalyticsAndroid.tagEvent(eventName);
    }

    public override void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        LocalyticsAndroid.tagEventWithAttributes(eventName, parameters);
    }

    public override void LogScreen(string screenName)
    {
        LocalyticsAndroid.tagScreen(screenName);
    }
}
