/*
 * Supplies an elapsed-time clock to the generator managers. Setting StartTime starts a one-second
 * System.Timers.Timer that advances NowTime, and ElapsedTime is NowTime minus the start.
 */
using UnityEngine;
using System;
using System.Timers;

[AddComponentMenu("Project/Global/Managers/TimeManagerBase")]
public class TimeManagerBase : MonoBehaviour
{
    private const float TIMER_INTERVAL = 1000f;

    protected DateTime m_StartTime;
    protected DateTime m_NowTime;

    protected System.Timers.Timer m_TimeElapsedTimer;
    protected TimeSpan m_DeltaTime;

    void OnApplicationQuit()
    {
        KillTimer();
    }

    public long StartTime
    {
        set
        { 
            // NowTime is shifted by m_DeltaTime so that it begins at the given value. As a result,
            // ElapsedTime reads 0 at first and then grows by about a second per tick from when
            // this setter ran.
            KillTimer();
            m_StartTime = DateTime.FromBinary(value);
            m_NowTime = m_StartTime;
            m_DeltaTime = m_StartTime - DateTime.Now;
            m_TimeElapsedTimer = new System.Timers.Timer(TIMER_INTERVAL);
            m_TimeElapsedTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            m_TimeElapsedTimer.Enabled = true; 
        }
    }

	public DateTime NowTime
    {
        get { return m_NowTime; }	
	}

    public TimeSpan ElapsedTime
    {
        get { return m_NowTime-m_StartTime;}
    }


    public void KillTimer()
    {
        // The times are reset to DateTime.MinValue only when a timer exists, which makes
        // ElapsedTime zero.
        if (m_TimeElapsedTimer != null)
        {
            m_TimeElapsedTimer.Dispose();
            m_TimeElapsedTimer = null;

            m_StartTime = DateTime.MinValue;
            m_NowTime = DateTime.MinValue;
        }
    }

    private void OnTimedEvent(System.Object source, ElapsedEventArgs e) 
    {
        // Runs on a thread-pool thread each second, so ElapsedTime changes only in one-second
        // steps.
        m_NowTime = DateTime.Now.Add(m_DeltaTime);
    }
}
