/*
 * Keeps the game's local settings and per-user records in Unity PlayerPrefs, with one property per
 * key so callers never handle key names. On/off switches are stored as the integers 1 or 0. The
 * friend and achievement string arrays are stored through PlayerPrefsX under keys that include the
 * current player's ID. Boost info is stored Base64-encoded. Version and support texts are held
 * only in memory. The per-user properties and Unregister read DataManager.Inst.PlayerData.ID on
 * every call, so that player must be loaded before they are used.
 */
using UnityEngine;
using System.Text;

public class ConfigData
{
    private const string SHOW_PROVISION_KEY = "ShowProvision";
    private const string ACESS_TOKEN_KEY = "acess_token";
    private const string BOOST_INFO_KEY = "BoostInfo";

    private const string BGMON_PREF_KEY     = "BGMOn";               // 배경음
    private const string EFMON_PREF_KEY     = "EFMOn";               // 효과음
    private const string BGEFFECT_PREF_KEY  = "BGEffectOn";          // 배경 효과

    private const string SHOW_TUTORIAL_PREF_KEY = "TUTORIAL";          // 튜토리얼

    /// <summary>
    /// The {0} placeholder is filled with the player ID, so ID "u1" gives the key
    /// LocalSavedFriendGiftTime_u1 and each account on the device keeps its own list.
    /// </summary>
    private const string LOCAL_SAVED_FRIEND_GIFT_TIME_KEY = "LocalSavedFriendGiftTime_{0}";  //친구 선물   0 : ID
    private const string LOCAL_SAVED_FRIEND_INVITE_TIME_KEY = "LocalSavedInviteTime_{0}";    //친구 초대   0 : ID
    private const string GAME_HELP_TEXT = "support@studio.example";
    private const string CSCENTER_TEXT = "support@studio.example";

    private const string LOCAL_SAVED_ACHIEVEMENTS_KEY = "LocalSavedAchievementsKey_{0}";  //업적이 선물로 보낼수 있는 이미 있는지 체크 하는 키   0 : 업적 ID

    private const string IS_REGISTER_DEVICE_TOKEN = "IsRegisterDeviceToken";

    public ConfigData()
    {
        if (Global.Inst.IsIPhone())
        {
            CurrVersion = "1.4.0".ToString();
        }
        else
        {
            CurrVersion = "1.4.0";
        }

        // GameHelp and CSCenter, like CurrVersion, are held in fields rather than PlayerPrefs, so
        // each new instance starts from these constants again.
        m_GameHelp = GAME_HELP_TEXT;
        m_CSCenter = CSCENTER_TEXT;
    }

    // 배경 효과
    public bool BGEffectOn
    {
        // A missing key reads as 1, so the effect is on until it is turned off; any stored value
        // other than 1 reads as off.
        get { return PlayerPrefs.GetInt(BGEFFECT_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(BGEFFECT_PREF_KEY, (value) ? 1 : 0); }
    }


    /// <summary>
    /// Each access builds the key from the current player ID, so after a player change the same
    /// property reads and writes a different list.
    /// </summary>
    public string[] LocalSavedGiftTimeKey
    {
        get
        {
            string key = string.Format(LOCAL_SAVED_FRIEND_GIFT_TIME_KEY, DataManager.Inst.PlayerData.ID);

            return PlayerPrefsX.GetStringArray(key);
        }
        set
        {
            string key = string.Format(LOCAL_SAVED_FRIEND_GIFT_TIME_KEY, DataManager.Inst.PlayerData.ID);

            PlayerPrefsX.SetStringArray(key, value);
        }
    }

    public string[] LocalSavedAchievementsKey
    {
        get
        {
            string key = string.Format(LOCAL_SAVED_ACHIEVEMENTS_KEY, DataManager.Inst.PlayerData.ID);

            return PlayerPrefsX.GetStringArray(key);
        }
        set
        {
            string key = string.Format(LOCAL_SAVED_ACHIEVEMENTS_KEY, DataManager.Inst.PlayerData.ID);

            PlayerPrefsX.SetStringArray(key, value);
        }
    }

    public string[] LocalSavedInviteTimeKey
    {
        get
        {
            string key = string.Format(LOCAL_SAVED_FRIEND_INVITE_TIME_KEY, DataManager.Inst.PlayerData.ID);

            return PlayerPrefsX.GetStringArray(key);
        }
        set
        {
            string key = string.Format(LOCAL_SAVED_FRIEND_INVITE_TIME_KEY, DataManager.Inst.PlayerData.ID);

            PlayerPrefsX.SetStringArray(key, value);
        }
    }
    #region BoostInfo
    public string BoostInfo
    {
        // Stored text is the Base64 form of the value's UTF-8 bytes; the getter reverses that
        // encoding, so callers see the plain string.
        get { return Global.Base64Decoding(PlayerPrefs.GetString(BOOST_INFO_KEY), Encoding.UTF8); }
        set 
        {
            string encoding = Global.Base64Encoding(value, Encoding.UTF8);
            PlayerPrefs.SetString(BOOST_INFO_KEY, encoding); 
        }
    }
    #endregion

    #region Authorization
    public string AcessToken
    {
        get { return PlayerPrefs.GetString(ACESS_TOKEN_KEY, string.Empty); }
        set { PlayerPrefs.SetString(ACESS_TOKEN_KEY, value); }
    }
    #endregion


    #region Tutorial
    // 튜토리얼
    public bool ShowTutorial
    {
        // Unset reads as true, so the tutorial shows until ShowTutorial is set to false.
        get { return PlayerPrefs.GetInt(SHOW_TUTORIAL_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_TUTORIAL_PREF_KEY, (value) ? 1 : 0); }
    }
    #endregion Tutorial

    #region Provision
    public bool ShowProvision
    {
        get { return PlayerPrefs.GetInt(SHOW_PROVISION_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_PROVISION_KEY, (value) ? 1 : 0); }
    }
    #endregion Provision

    #region Music
    // 음악
    public bool BGMOn
    {
        get { return PlayerPrefs.GetInt(BGMON_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(BGMON_PREF_KEY, (value) ? 1 : 0); }
    }
    #endregion Music

    #region Sound 
    // 소리
    public bool EFMOn
    {
        get { return PlayerPrefs.GetInt(EFMON_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(EFMON_PREF_KEY, (value) ? 1 : 0); }
    }
    #endregion 

    private string m_CurrVersion;
    public string CurrVersion
    {
        get { return m_CurrVersion; }
        set { m_CurrVersion = value; }
    }

    private string m_GameHelp;
    public string GameHelp
    {
        get { return m_GameHelp; }
        set { m_GameHelp = value; }
    }

    private string m_CSCenter;
    public string CSCenter
    {
        get { return m_CSCenter; }
        set { m_CSCenter = value; }
    }

    public bool IsRegisterDeviceToken
    {
        // Unlike the other switches, this one defaults to 0, so a device with no stored value
        // reads as not registered.
        get { return PlayerPrefs.GetInt(IS_REGISTER_DEVICE_TOKEN, 0) == 1 ? true : false; }
        set { PlayerPrefs.SetInt(IS_REGISTER_DEVICE_TOKEN, (value) ? 1 : 0); }
    }

    //모두 초기화
    public void UnregisterAll()
    {
        // Deletes every PlayerPrefs key of the app, including keys written outside this class.
        PlayerPrefs.DeleteAll();
    }

    public void Unregister()
    {
        Debug.LogError("Unregister()");
        // Clears only the keys listed below; ShowTutorial, BGEffectOn and IsRegisterDeviceToken
        // keep their values.
        PlayerPrefs.DeleteKey(SHOW_PROVISION_KEY);
        PlayerPrefs.DeleteKey(BGMON_PREF_KEY);
        PlayerPrefs.DeleteKey(EFMON_PREF_KEY);
        PlayerPrefs.DeleteKey(BOOST_INFO_KEY);
        PlayerPrefs.DeleteKey(ACESS_TOKEN_KEY);

        // The per-user keys are rebuilt from the current player ID, so this must run before that
        // ID changes, or the previous user's entries stay behind.
        string key = string.Format(LOCAL_SAVED_FRIEND_GIFT_TIME_KEY, DataManager.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(LOCAL_SAVED_FRIEND_INVITE_TIME_KEY, DataManager.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(LOCAL_SAVED_ACHIEVEMENTS_KEY, DataManager.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);   
    }
}
