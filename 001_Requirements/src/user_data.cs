/*
 * Holds the player's currencies, high scores and heart state, and raises the matching Updated
 * event after each change. Token, coin and gold are kept in their public fields plus a
 * per-instance random offset, and the properties subtract it again, so only the properties return
 * true amounts. Setting highscore_tour or heart_remain_time also reaches into global managers.
 */
using System;
using UnityEngine;

public class user_data
{
    public int m_coin;
    public int m_gold;
    public int m_token;
    public int m_highscore_total;
    public int m_highscore_tour;
    public int m_highscore_last_tour;
    public int m_heart;
    public int m_heart_remain_time;

    /// <summary>
    /// Chosen once in the constructor. Random.Range(int, int) excludes its maximum, so the offset
    /// lies in 1111..9998. For example, with an offset of 5000, setting coin to 10 stores 5010 in
    /// m_coin, and the getter returns 10.
    /// </summary>
    private int m_RandomNumber;

    public event Action coinUpdated;
    public event Action goldUpdated;
    public event Action highscore_totalUpdated;
    public event Action highscore_tourUpdated;
    public event Action highscore_last_tourUpdated;
    public event Action heartUpdated;
    public event Action heart_remain_timeUpdated;
    public event Action tokenUpdated;

    public user_data()
    {
        m_RandomNumber = UnityEngine.Random.Range(1111, 9999);

        // These zeroes go through the properties, so the offset fields start equal to the offset
        // itself.
        token = 0;
        coin = 0;
        this.gold = 0;
        highscore_total = 0;
        highscore_tour = 0;
    }

    public int token
    {
        get { return m_token - m_RandomNumber; }
        set 
        {
            m_token = value + m_RandomNumber; 
            if( tokenUpdated != null )
                tokenUpdated();            
        }
    }

    public int coin
    {
        get { return m_coin - m_RandomNumber; }
        set 
        {
            m_coin = value + m_RandomNumber;
            if (coinUpdated != null)
                coinUpdated();            
        }
    }

    public int gold
    {
        get { return m_gold - m_RandomNumber; }
        set 
        { 
            m_gold = value + m_RandomNumber;
            if (goldUpdated != null)
                goldUpdated();            
        }
    }            

    public int highscore_total
    {
        get { return m_highscore_total; }
        set 
        {
            m_highscore_total = value;
            if (highscore_totalUpdated != null)
                highscore_totalUpdated();
        }
    }

    public int highscore_tour
    {
        get { return m_highscore_tour; }
        set 
        {
            // A rise in the tour high score flags PlayerData to allow a best-rank request; an
            // equal or lower value leaves the flag alone. The flag is skipped when PlayerData is
            // null.
            if( value > m_highscore_tour && DataManager.Inst.PlayerData != null )
                DataManager.Inst.PlayerData.isCanRequestBestRank = true;
            m_highscore_tour = value;
            if (highscore_tourUpdated != null)
                highscore_tourUpdated();
        }
    }

    public int highscore_last_tour
    {
        get { return m_highscore_last_tour; }
        set 
        {
            m_highscore_last_tour = value;
            if (highscore_last_tourUpdated != null)
                highscore_last_tourUpdated();
        }
    }

    public int heart
    {
        get { return m_heart; }
        set 
        {
            m_heart = value;
            if (heartUpdated != null)
                heartUpdated();            
        }
    }

    public int heart_remain_time
    {
        get { return m_heart_remain_time; }
        set 
        { 
			m_heart_remain_time = value;
			// The generator is always stopped and then restarted only for a time of 0 or more, so
			// a negative time leaves it stopped.
			Global.Inst.HeartGenMgr.StopGenerator();
			if( heart_remain_time >= 0 )
				Global.Inst.HeartGenMgr.StartGenerator();
            if (heart_remain_timeUpdated != null)
                heart_remain_timeUpdated();            
        }
    }
}
