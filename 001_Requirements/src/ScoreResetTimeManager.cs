/*
 * Counts down to the score reset using login_data.tour_remain_time and the inherited clock. While
 * running, Update calls UpdateGenerator about once a second. Before the deadline it reports the
 * whole seconds left. At the deadline it reports 0, fires the reset callback, stops, and reopens
 * the friend and rank list requests. Whenever tour_remain_timeUpdated fires, the generator
 * restarts so elapsed time is counted from the new value.
 */
using UnityEngine;
using System;

public class ScoreResetTimeManager : TimeManagerBase
{    
    private bool m_IsGenerating;            // 타이머가 진행중인지 여부
    private float m_RestElapsedTime;        // 초단위로 남은 하트시간
    private float m_CBDeltaTime;


    private RemainTimeDeletage m_RemainTimeCallBack;
    private ScoreResetDeletage m_ScoreCallBack;

    private const float REMAINTIME_CB_DELTATIME = 1f;

    private const int DEFAULT_HEART_SLOT_COUNT = 5;

    private const string TIME_FORMAT_MINUTE = "{0:00}: {1:00}";
    private float m_CBRemainTime;


    public float RestElapsedTime
    {
        get { return m_RestElapsedTime; }
        set { m_RestElapsedTime = value; }
    }

    public bool IsGenerating
    {
        get { return m_IsGenerating; }
    }


    void Start()
    {
        m_IsGenerating = false;
        m_RestElapsedTime = 0f;
        m_CBDeltaTime = 0f;
        m_RemainTimeCallBack = null;
        m_ScoreCallBack = null;

        // OnDestroy removes this subscription; without that, a destroyed manager would keep
        // receiving the event.
        DataManager.Inst.PlayerData.login_data.tour_remain_timeUpdated += Ontour_remain_timeUpdated;

    }

    private void Ontour_remain_timeUpdated()
    {
        // Stopping and then starting resets elapsed time to zero, to match the newly updated
        // remaining time.
        StopGenerator();
        StartGenerator();

    }


    public void OnDestroy()
    {
        DataManager.Inst.PlayerData.login_data.tour_remain_timeUpdated -= Ontour_remain_timeUpdated;
    }
    void Update()
    {
        if (m_IsGenerating)
        {
            m_CBDeltaTime += Time.deltaTime;

            // Keeps the fractional remainder, so calls stay about one second apart.
            if (m_CBDeltaTime > REMAINTIME_CB_DELTATIME)
            {
                m_CBDeltaTime -= REMAINTIME_CB_DELTATIME;

                UpdateGenerator();
            }
        }
    }

    public void SetRemainTimeDelegate(RemainTimeDeletage dele)
    {
        m_RemainTimeCallBack = dele;

        if (m_IsGenerating)
        {
            UpdateGenerator();
        }
    }

    public void AddRemainTimeDelegate(RemainTimeDeletage dele)
    {
        m_RemainTimeCallBack += dele;
    }


    public void ClearRemainTimeDelegate()
    {
        m_RemainTimeCallBack = null;
    }


    public void SetScoreResetDelegate(ScoreResetDeletage dele)
    {
        m_ScoreCallBack = dele;
    }

    public void AddScoreResetDelegate(ScoreResetDeletage dele)
    {
        m_ScoreCallBack += dele;
    }


    public void ClearScoreResetDelegate()
    {
        m_ScoreCallBack = null;
    }


    public void StartGenerator()
    {
        m_IsGenerating = true;
        StartTime = DateTime.Now.ToBinary();
      
    }


    public void StopGenerator()
    {
        m_IsGenerating = false;
        KillTimer();
    }

    void UpdateGenerator()
    {
        int elapsedTime = (int)ElapsedTime.TotalSeconds;
        if (elapsedTime >= DataManager.Inst.PlayerData.login_data.tour_remain_time)
        {
       
            
            // Listeners see 0 before the reset callback runs, and StopGenerator follows, so this
            // branch fires once per start.
            if (m_RemainTimeCallBack != null)
            {
                m_RemainTimeCallBack(0);
            }
            if (m_ScoreCallBack != null)
            {
                m_ScoreCallBack();
            }
            StopGenerator();

            DataManager.Inst.PlayerData.m_StartFriendListRequestTime=DateTime.Now; 
            DataManager.Inst.PlayerData.m_StartRankListRequestTime=DateTime.Now;
            DataManager.Inst.PlayerData.isCanRequestBestRank=true; 
        }
        else if (m_RemainTimeCallBack != null)
        {
            // With tour_remain_time 3600 and elapsed 100, this reports 3500.
            float remainTime = DataManager.Inst.PlayerData.login_data.tour_remain_time - elapsedTime;

            if(remainTime >= 0)
            {
                m_RemainTimeCallBack((int)remainTime);            
            }            
        }
    }

    public delegate void RemainTimeDeletage(float restTime);
    public delegate void ScoreResetDeletage();
}
