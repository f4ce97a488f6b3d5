/*
 * Holds the player's login-session values: counters, tour timing, level progress, cumulative play
 * stats, tip strings, last worn clothing IDs and trial characters. Most properties are plain
 * get/set pairs. The level, level_exp, level_max_exp, heart_paid and tour_remain_time setters
 * raise an Updated event after storing, so subscribers see the new value. Two setters also reach
 * into shared state: message_blocked copies into PlayerData.MsgBlocked, and invitation_count may
 * open the invite reward popup before storing the new count.
 */
using System;

public class login_data
{

    /// <summary>
    /// Despite the Index suffix, these fields hold the values themselves, and the properties read
    /// and write them directly.
    /// </summary>
    private int m_login_countIndex;
    private int m_login_reward_countIndex;
    private int m_login_today_firstIndex;
    private int m_tour_resetIndex;
    private int m_tour_remain_timeIndex;
    private int m_signedupIndex;
    private int m_last_character_idIndex;
    private int m_message_blockedIndex;
    private int m_invitation_countIndex;
    private int m_heart_paidIndex;
    private int m_levelIndex;
    private int m_level_expIndex;
    private int m_level_max_expIndex;
    private int m_seed_ts;
    private int m_server_ts;
    private int m_use_gift;
    private int m_play_count;
    private long m_acc_distance;
    private int m_acc_fish;
    private int m_acc_octopus;
    private int m_acc_rescue;
    private int m_acc_overtake;
    public string m_tip_shop;
    public string tip_poweritem;
    public string tip_char_left;
    public string tip_char_right;
    public int[] last_clothing_ids;
    public trialCharacter m_trialCharacters;

    /// <summary>
    /// Each event is raised only by its matching setter, after the field is updated. An event is
    /// null when nothing has subscribed, which the setters check before raising it.
    /// </summary>
    public event Action levelUpdated;
    public event Action level_expUpdated;
    public event Action level_max_expUpdated;

    public event Action heart_paidUpdated;
    public event Action login_countUpdated;
    public event Action tour_remain_timeUpdated;

    public int acc_overtake
    {
        get { return m_acc_overtake; }
        set { m_acc_overtake = value; }
    }

    public int play_count
    {
        get { return m_play_count; }
        set { m_play_count = value; }
    }

    public long acc_distance
    {
        get { return m_acc_distance; }
        set { m_acc_distance = value; }
    }

    public int acc_fish
    {
        get { return m_acc_fish; }
        set { m_acc_fish = value; }
    }

    public int acc_octopus
    {
        get { return m_acc_octopus; }
        set { m_acc_octopus = value; }
    }

    public int acc_rescue
    {
        get { return m_acc_rescue; }
        set { m_acc_rescue = value; }
    }

    public int server_ts
    {
        get { return m_server_ts; }
        set { m_server_ts = value; }
    }

    public int use_gift
    {
        get { return m_use_gift; }
        set { m_use_gift = value; }
    }


    public int login_count
    {
        get { return m_login_countIndex; }
        set { m_login_countIndex = value; }
    }

    public int login_reward_count
    {
        get { return m_login_reward_countIndex; }
        set { m_login_reward_countIndex = value; }
    }

    public int login_today_first
    {
        get { return m_login_today_firstIndex; }
        set { m_login_today_firstIndex = value; }
    }

    public int tour_reset
    {
        get { return m_tour_resetIndex; }
        set { m_tour_resetIndex = value; }
    }

    public int tour_remain_time
    {
        get { return m_tour_remain_timeIndex; }        
        set 
        { 
            m_tour_remain_timeIndex = value;
            if (tour_remain_timeUpdated != null)
                tour_remain_timeUpdated();
        }
    }

    public int signedup
    {
        get { return m_signedupIndex; }
        set { m_signedupIndex = value; }
    }

    public int last_character_id
    {
        get { return m_last_character_idIndex; }
        set { m_last_character_idIndex = value; }
    }


    /// <summary>
    /// PlayerData.MsgBlocked becomes true for any positive value and false for 0 or below, and it
    /// is set before the local field.
    /// </summary>
    public int message_blocked        
    {
        get { return m_message_blockedIndex; }
        set 
        { 
            DataManager.Inst.PlayerData.MsgBlocked = value > 0;
            m_message_blockedIndex = value;
        }
    }

    public int invitation_count
    {
        get { return m_invitation_countIndex; }
        set 
        {
#region Present On Invitation
            // The reward check runs only while the invite popup is open, and it compares the
            // incoming value against the count stored before this call.
            if (MainController.instance.isOpenInvitePopup)
            {
                int[] inviteCount = { 5, 10, 20, 30 };
                int foundIdx = -1;
                // The loop finds the first threshold above the old count, which is the next reward
                // step. For example, an old count of 7 finds 10: a new value of 12 shows the
                // popup, but 9 does not. An old count of 30 or more finds nothing, and a jump over
                // several steps still shows the popup only once.
                for (int idx = 0; idx < inviteCount.Length; idx++)
                {
                    if (inviteCount[idx] > m_invitation_countIndex && m_invitation_countIndex < inviteCount[inviteCount.Length - 1])
                    {
                        foundIdx = idx;
                        break;
                    }
                }
                if (foundIdx >= 0 && inviteCount[foundIdx] <= value)
                {
                    Global.Inst.PopupMgr.ShowPopup(PopupType.InviteReward);
                }
            }
#endregion //present on invitation
            // The field is stored after the check, because the check needs the old count. Then
            // login_countUpdated is raised.
            m_invitation_countIndex = value; 
            if( login_countUpdated != null )
                login_countUpdated();
        }
    }

    public int heart_paid
    {
        get { return m_heart_paidIndex; }
        set 
        {
            m_heart_paidIndex = value;
            if (heart_paidUpdated != null)
                heart_paidUpdated();            
        }
    }

    public int level
    {
        get { return m_levelIndex; }
        set 
        { 
            m_levelIndex = value;
            if (levelUpdated != null)
                levelUpdated();
        }
    }

    public int level_exp
    {
        get { return m_level_expIndex; }
        set 
        {
            m_level_expIndex = value; 
            if (level_expUpdated != null)
                level_expUpdated();
        }
    }

    public int level_max_exp
    {
        get { return m_level_max_expIndex; }
        set 
        {            
            m_level_max_expIndex = value;
            if (level_max_expUpdated != null)
                level_max_expUpdated();
        }
    }

    public int seed_ts
    {
        get { return m_seed_ts; }
        set { m_seed_ts = value; }
    }

}
