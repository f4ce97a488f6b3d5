/*
 * Refills the player's hearts in DataManager over time while the heart count is below its cap.
 * StartGenerator starts the inherited clock, and Update then calls UpdateGenerator about once a
 * second. UpdateGenerator turns elapsed seconds into hearts and a new heart_remain_time, firing
 * the heart callback when hearts are added and otherwise the remaining-time callback. Listeners
 * are replaced with Set, combined with Add and removed with Clear.
 */
using UnityEngine;
using System;

public class HeartGenManager : TimeManagerBase 
{
	private bool m_IsGenerating;			// 타이머가 진행중인지 여부
	private float m_RestElapsedTime;		// 초단위로 남은 하트시간
    private float m_CBDeltaTime;

	private RemainTimeDeletage				m_RemainTimeCallBack;	
	private HeartGenDeletage				m_HeartGenCallBack;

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


    /// <summary>
    /// Start clears both callbacks and the running flag, so any delegate set or StartGenerator call
    /// made before Start runs is lost.
    /// </summary>
    void Start () 
    {        
		m_IsGenerating = false;
		m_RestElapsedTime = 0f;
        m_CBRemainTime = DataManager.Inst.PlayerData.user_data.heart_remain_time; 
		m_CBDeltaTime = 0f;
		m_RemainTimeCallBack = null;
		m_HeartGenCallBack = null;
    }
    void Update () 
    {
		
        if (m_IsGenerating)
        {
            m_CBDeltaTime += Time.deltaTime;

            // Subtracting instead of zeroing keeps the leftover fraction, e.g. 1.03 s becomes 0.03
            // s, so calls stay about one second apart.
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

		// A running generator reports at once, so a new listener does not wait up to a second for
		// its first value.
		if(m_IsGenerating)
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


    public void SetHeartGenDelegate(HeartGenDeletage dele)
    {
		m_HeartGenCallBack = dele;
    }

    public void AddHeartGenDelegate(HeartGenDeletage dele)
    {
        m_HeartGenCallBack += dele;
    }

	
    public void ClearHeartGenDelegate()
    {
		m_HeartGenCallBack = null;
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
        // The cap is five plus five per paid slot, so heart_paid 1 gives 10.
        int limitHeartSlot = DEFAULT_HEART_SLOT_COUNT + DEFAULT_HEART_SLOT_COUNT * DataManager.Inst.PlayerData.login_data.heart_paid;
        //최대치보다 작으면
        if (DataManager.Inst.PlayerData.user_data.heart < limitHeartSlot)
        {
            int elapsedTime = (int)ElapsedTime.TotalSeconds;
            
            bool isMaxHeart = false;

            // 흘러간 시간이 잔여 시간보다 크면. 3초에서 4초가 흘러가면.
            if (elapsedTime >= DataManager.Inst.PlayerData.user_data.heart_remain_time)
            {
                int remainTime = DataManager.Inst.PlayerData.user_data.heart_remain_time;
                // The first heart costs the stored remaining time and each later one a full
                // interval. With remain 30, interval 300 and elapsed 650, the loop goes
                // 650→620→320→20, adds three hearts and stores 300-20=280. Reaching the cap breaks
                // out early and stores -1 instead.
                while (elapsedTime >= remainTime)
                {
                    elapsedTime -= remainTime;
                    remainTime = DataManager.Inst.PlayerData.setup_data.heart_add_interval_time;
                    ++DataManager.Inst.PlayerData.user_data.heart;

                    if (DataManager.Inst.PlayerData.user_data.heart >= limitHeartSlot)
                    {
                        isMaxHeart = true;
                        break;
                    }
                }
                //최대치.
                if (isMaxHeart)
                {
                    DataManager.Inst.PlayerData.user_data.heart_remain_time = -1;
                }
                else
                {
                    DataManager.Inst.PlayerData.user_data.heart_remain_time = DataManager.Inst.PlayerData.setup_data.heart_add_interval_time - elapsedTime;
                }
                if (m_HeartGenCallBack != null)
                {
                    m_HeartGenCallBack();
                }
            }
            else if (m_RemainTimeCallBack != null)
            {
                float remainTime = DataManager.Inst.PlayerData.user_data.heart_remain_time - elapsedTime;

                // Remaining times larger than one interval are not reported.
                if (remainTime <= DataManager.Inst.PlayerData.setup_data.heart_add_interval_time) 
                {
                    m_RemainTimeCallBack(remainTime);
                }
            }
        }
        else
        {
            // At the cap the clock is killed, but m_IsGenerating stays true, so Update keeps
            // calling this every second.
            KillTimer();
            m_CBDeltaTime = 0;
        }
        
        
    }

	public delegate void HeartGenDeletage();
	public delegate void RemainTimeDeletage(float restTime);
}
