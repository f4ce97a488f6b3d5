/*
 * Base for analytics back ends. Every method is a virtual no-op, so a subclass overrides only the
 * calls its service supports and the rest are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Analytic
{
    public Analytic() { }

    public virtual void StartSession(string key) { }

    public virtual void EndSession() { }

    public virtual void LogEvent(string eventName) { }

    public virtual void LogEvent(string eventName, Dictionary<string, string> parameters) { }

    public virtual void LogScreen(string screenName) { }
}
