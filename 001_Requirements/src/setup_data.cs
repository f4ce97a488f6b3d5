/*
 * Holds game settings: heart, invitation and message timing and limits, ranking intervals, walk
 * speed and jump tuning, daily reward tables, per-level multipliers and skybox appearance. Most
 * members are public fields exposed again through properties with no extra logic. The skybox part
 * tracks changes. skyboxBg and skyboxFogColor set m_skybox_change only when the new value differs,
 * and ChangeSkybox reports that flag. Each Get method clears the flag, so a caller can check
 * ChangeSkybox before fetching the material and fog color.
 */
using System;
using UnityEngine;

public class setup_data
{
    public int m_heart_add_interval_time;
    public int m_invitation_daily_limt;
    public int m_invitation_interval_time;
    public int m_message_interval_time;
    public int m_message_valid_duration;
    public string m_message_letter;
    public int m_resignup_holding_time;
    public string m_invitation_letter;
    public int m_invitation_reward_heart_amount;
    public int m_invitation_reward_gold_amount;
    public int m_user_max_level;
    public int m_message_box_valid_duration;
    public int m_message_box_valid_count;
    public string m_message_brag_rank_letter;
    public string m_message_brag_score_letter;
    public int m_message_daily_limit;
    public int m_friend_rank_interval;
    public int m_all_rank_interval;
    public float m_walkSpeed;
    public float m_maxWalkSpeed;
    public float m_walkSpeedIncreaseSpeed;
    /// <summary>
    /// token_frequency is the only private backing field; it can be reached only through its
    /// property.
    /// </summary>
    private float m_token_frequency;
    public MysteryItem[] mysteryItem;
    public float[] m_jump_height;
    public int m_invitation_event_rev;
    public string invitation_event_1_2;
    public int m_message_count_interval;
    public int m_log_kakao_level;
    public int m_app_restart_interval;
    public int m_top_rank_enabled;
    public int m_invitation_disabled;
    public int m_show_network_error;
    public int m_show_log_debug;
    public string m_skybox_bg;
    public string m_skybox_fog_color;
    /// <summary>
    /// Set by the skybox setters on a real change and cleared by every Get method. Because it is
    /// public, it can also be written directly.
    /// </summary>
    public bool m_skybox_change = false;
    public int m_show_restore_iap;

    /// <summary>
    /// Fixed starting sizes: 5 daily reward entries each for coins and gold, and 30 level
    /// multipliers. Assigning a different array replaces these.
    /// </summary>
    public int[] daily_reward_coin_amount = new int[5];
    public int[] daily_reward_gold_amount = new int[5];
    public float[] level_multiple = new float[30];

    public int all_rank_interval
    {
        get { return m_all_rank_interval; }
        set { m_all_rank_interval = value; }
    }

    public int friend_rank_interval
    {
        get { return m_friend_rank_interval; }
        set { m_friend_rank_interval = value; }
    }

    public int top_rank_enabled
    {
        get { return m_top_rank_enabled; }
        set { m_top_rank_enabled = value; }
    }

    public float[] jump_height
    {
        get { return m_jump_height; }
        set { m_jump_height = value; }
    }

    public float token_frequency
    {
        get { return m_token_frequency; }
        set { m_token_frequency = value; }
    }

    public float walkSpeed
    {
        get { return m_walkSpeed; }
        set { m_walkSpeed = value; }
    }

    public float maxWalkSpeed
    {
        get { return m_maxWalkSpeed; }
        set { m_maxWalkSpeed = value; }
    }

    public float walkSpeedIncreaseSpeed
    {
        get { return m_walkSpeedIncreaseSpeed; }
        set { m_walkSpeedIncreaseSpeed = value; }
    }

    public int invitation_event_rev
    {
        get { return m_invitation_event_rev; }
        set { m_invitation_event_rev = value; }
    }

    public string message_brag_rank_letter
    {
        get { return m_message_brag_rank_letter; }
        set { m_message_brag_rank_letter = value; }
    }

    public string message_brag_score_letter
    {
        get { return m_message_brag_score_letter; }
        set { m_message_brag_score_letter = value; }
    }

    public int message_daily_limit
    {
        get { return m_message_daily_limit; }
        set { m_message_daily_limit = value; }
    }

    public int message_box_valid_duration
    {
        get { return m_message_box_valid_duration; }
        set { m_message_box_valid_duration = value; }
    }

    public int message_box_valid_count
    {
        get { return m_message_box_valid_count; }
        set { m_message_box_valid_count = value; }
    }

    public int heart_add_interval_time
    {
        get { return m_heart_add_interval_time; }
        set { m_heart_add_interval_time = value; }
    }

    public int invitation_daily_limit
    {
        get { return m_invitation_daily_limt; }
        set { m_invitation_daily_limt = value; }
    }

    public int invitation_interval_time
    {
        get { return m_invitation_interval_time; }
        set { m_invitation_interval_time = value; }
    }

    public int message_interval_time
    {
        get { return m_message_interval_time; }
        set { m_message_interval_time = value; }
    }

    public int message_valid_duration
    {
        get { return m_message_valid_duration; }
        set { m_message_valid_duration = value; }
    }

    public string message_letter
    {
        get { return m_message_letter; }
        set { m_message_letter = value; }
    }    
        
    public int resignup_holding_time
    {
        get { return m_resignup_holding_time; }
        set { m_resignup_holding_time = value; }
    }

    public string invitation_letter
    {
        get { return m_invitation_letter; }
        set { m_invitation_letter = value; }
    }

    public int invitation_reward_heart_amount
    {
        get { return m_invitation_reward_heart_amount; }
        set { m_invitation_reward_heart_amount = value; }
    }

    public int invitation_reward_gold_amount
    {
        get { return m_invitation_reward_gold_amount; }
        set { m_invitation_reward_gold_amount = value; }
    }

    public int user_max_level
    {
        get { return m_user_max_level; }
        set { m_user_max_level = value; }
    }

    public string skyboxBg
    {
        get { return m_skybox_bg; }
        set
        {
            // Assigning the same name again leaves the flag untouched, so repeating an identical
            // setting does not report a change.
            if (m_skybox_bg != value)
            {
                m_skybox_change = true;
                m_skybox_bg = value;
            }
        }
    }

    public string skyboxFogColor
    {
        get { return m_skybox_fog_color; }
        set
        {
            if (m_skybox_fog_color != value)
            {
                m_skybox_change = true;
                m_skybox_fog_color = value;
            }
        } 
    }

    /// <summary>
    /// Returns true for any non-null, non-empty name; whether a matching resource exists is not
    /// checked.
    /// </summary>
    public bool IsSkyboxExist()
    {
        if (m_skybox_bg != null && m_skybox_bg != string.Empty)
        {
            return true;
        }
        return false;
    }

    public bool ChangeSkybox()   {  return m_skybox_change; }

    /// <summary>
    /// Clears the change flag, then loads Skybox/ToonSkybox when no name is set, otherwise
    /// Skybox/&lt;name&gt;. For example, a name of "night" loads Skybox/night. Resources.Load
    /// returns null for a missing path, so the result can be null.
    /// </summary>
    public Material GetSkybox()
    {
        m_skybox_change = false;
        if (m_skybox_bg == null || m_skybox_bg == string.Empty)
        {
            return Resources.Load("Skybox/ToonSkybox", typeof(Material)) as Material;
        }
        else
        {
            string matPath = string.Format("Skybox/{0}", m_skybox_bg);
            return Resources.Load(matPath, typeof(Material)) as Material;
        }
    }

    /// <summary>
    /// Skips the first two characters, then reads three two-digit hex pairs as red, green and blue
    /// divided by 255, with alpha 1. For example, "0xFF8000" gives (1, 0.502, 0). Strings shorter
    /// than 8 characters throw ArgumentOutOfRangeException, and non-hex digits throw
    /// FormatException.
    /// </summary>
    private Color ColorFromString(string hexString)
    {
        return new Color(Convert.ToInt32(hexString.Substring(2, 2), 16) / 255.0f, Convert.ToInt32(hexString.Substring(4, 2), 16) / 255.0f, Convert.ToInt32(hexString.Substring(6, 2), 16) / 255.0f);
    }   

    /// <summary>
    /// Clears the change flag; an unset or empty color gives white.
    /// </summary>
    public Color GetSkyboxFogColor()
    {
        m_skybox_change = false;
        if (m_skybox_fog_color == null || m_skybox_fog_color == string.Empty)
        {
            return Color.white;
        }
        return ColorFromString(m_skybox_fog_color);
    }

    /// <summary>
    /// Clears the change flag and always loads ToonSkybox, ignoring any configured name.
    /// </summary>
    public Material GeDefaultSkybox()
    {
        m_skybox_change = false;
        return Resources.Load("Skybox/ToonSkybox", typeof(Material)) as Material;
    }

    public Color GetDefaultSkyboxFogColor()
    {
        m_skybox_change = false;
        return Color.white;
    }
}
