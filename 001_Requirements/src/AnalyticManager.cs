/*
 * Static front for the active Analytic, with a shared parameter buffer that AddEventParam fills
 * and the next LogEvent consumes.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticManager
{
    static public Analytic analytic;
    static private Dictionary<string, string> eventParams = new Dictionary<string, string>();

    static public void AddEventParam(string paramKey, string paramContent)
    {       
        // Null or empty content is skipped. Adding the same key twice before one LogEvent makes
        // Dictionary.Add throw.
        if (!string.IsNullOrEmpty(paramContent))
        {
            eventParams.Add(paramKey, paramContent);
        }
    }

    static public void LogEvent(string eventName)
    {
        if (analytic != null)
        {
            // The two-argument overload is always used, even with no parameters, and it receives
            // the shared dictionary itself.
            analytic.LogEvent(eventName, eventParams);
        }

        // The buffer is cleared after every call, even when no analytic is set, so parameters
        // never carry over to a later event.
        eventParams.Clear();
    }

    static public void LogScreen(string screenName)
    {
        if (analytic != null)
        {
            analytic.LogScreen(screenName);
        }
    }
}
