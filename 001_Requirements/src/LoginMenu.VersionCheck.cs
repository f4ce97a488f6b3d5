/*
 * Decides what follows the version check response. An old version sets isVersionChecking and shows
 * the notice popup. A current or newer version shows the pending notice; if none is pending,
 * phones start the messenger profile request and other platforms load built-in friend data and log
 * into the game server. Any other result code goes to the server error handler.
 */
using UnityEngine;

public partial class LoginMenu : MenuBase
{
    public void VersionCheckCallBack( VersionCheckCBData cbData )
    {
        if (cbData.Result.Code == VersionCheckCBData.OLD_VERSION)
        {
            isVersionChecking = true;
            ProcessOldVersion(cbData);
        }
        else if (cbData.Result.Code == 0 ||
            cbData.Result.Code == VersionCheckCBData.NEW_VERSION)
        {
            // On phones, isShowNotice stays set while the popup opens; on other platforms it is
            // cleared first.
            if (DataManager.Inst.isShowNotice)
            {
                if (Global.Inst.IsAndroid() || Global.Inst.IsIPhone())
                {
                    ShowNoticePopup();
                }
                else
                {
                    DataManager.Inst.isShowNotice = false;
                    ShowNoticePopup();
                }
            }
            else
            {
                if (Global.Inst.IsAndroid() || Global.Inst.IsIPhone())
                {
                    // Follows the same rule as after a notice closes: a valid session requests the
                    // profile, and otherwise the sign-in button is shown.
                    if (NorrodorKakao.IsKakaoValid())
                    {
                        SetLoadingStatus(LoadingType.KakaoMyInfo);
                        NorrodorKakao.KakaoMyInfo(new Del(KakaoMyInfoCallBack));
                    }
                    else
                    {
                        ActivateKakaoButton(true);
                    }
                }
                else
                {
                    // The loading status is set before the fixed friend data is parsed and stored,
                    // so the login callback sees those friends.
                    SetLoadingStatus(LoadingType.ServerLogin);
                    string jsonString = "{\"status\":0,\"friends_count\":381,\"app_friends_info\":[{\"user_id\":10000000000000001,\"nickname\":\"Sample User A\",\"friend_nickname\":\"\",\"profile_image_url\":\"http://img.example/profile/a_110x110_c.jpg\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHEDUSER1\"},{\"user_id\":10000000000000002,\"nickname\":\"Sample User B\",\"friend_nickname\":\"\",\"profile_image_url\":\"http://img.example/profile/b_110x110_c.jpg\",\"message_blocked\":true,\"hashed_talk_user_id\":\"HASHEDUSER2\"},{\"user_id\":10000000000000003,\"nickname\":\"Sample User C\",\"friend_nickname\":\"\",\"profile_image_url\":\"\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHEDUSER3\"}],\"friends_info\":[{\"user_id\":-10000000000000011,\"nickname\":\"Sample Friend A\",\"friend_nickname\":\"\",\"profile_image_url\":\"\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHEDFRND1\",\"supported_device\":false},{\"user_id\":-10000000000000012,\"nickname\":\"Sample Friend B\",\"friend_nickname\":\"\",\"profile_image_url\":\"http://img.example/profile/fb_110x110_c.jpg\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHEDFRND2\",\"supported_device\":false},{\"user_id\":-10000000000000013,\"nickname\":\"Sample Friend C\",\"friend_nickname\":\"\",\"profile_image_url\":\"http://img.example/profile/fc_110x110_c.jpg\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHEDFRND3\",\"supported_device\":false},{\"user_id\":-10000000000000014,\"nickname\":\"Sample Friend D\",\"friend_nickname\":\"\",\"profile_image_url\":\"\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHEDFRND4\",\"supported_device\":false}]}";
                    System.Collections.Generic.Dictionary<string, object> dic = JsonUtil.JsonDeserialize(jsonString);
                    KakaoUtil.SetKakaoFriendsData(dic, DataManager.Inst.PlayerData);
                    if (Global.Inst.IsAndroid())
                    {
                        // A null or empty ID clears the stored access token and shows an alert
                        // whose handler quits, instead of logging in.
                        if (DataManager.Inst.PlayerData.ID != null && DataManager.Inst.PlayerData.ID != string.Empty)
                        {
                            Global.Inst.NetworkMgr.Login(DataManager.Inst.PlayerData.ID,
                                DataManager.Inst.PlayerData.Hashed_talk_user_id, 
                                DataManager.Inst.PlayerData.Accesstoken,
                                LoginDataCallBack);
                        }
                        else
                        {
                            DataManager.Inst.ConfigData.AcessToken = string.Empty;
                            DebugUtils.AssertFail(string.Format("Login Errror  - device_id : {0}", Global.Inst.GetDeviceID()));
                            AlertPopup popup = (AlertPopup)Global.Inst.PopupMgr.ShowPopup(PopupType.Alert);
                            popup.SetMessageText("카카오 사용자 정보를 불러오지 못했습니다.\n앱을 다시 실행시켜주세요");
                            popup.SetDelegate(EmptyUseIDErrorDele);
                        }
                    }
                    else if (Global.Inst.IsIPhone())
                    {
                        // This path logs in without checking the ID.
                        Global.Inst.NetworkMgr.Login(
                            DataManager.Inst.PlayerData.ID,
                            DataManager.Inst.PlayerData.Hashed_talk_user_id, 
                            DataManager.Inst.PlayerData.Accesstoken,
                            LoginDataCallBack);
                    }
                    else
                    {
                        // A fixed player ID is written before login, so LoginDataCallBack and
                        // later requests use it.
                        DataManager.Inst.PlayerData.ID = "10000000000000001";

                        Global.Inst.NetworkMgr.Login(
                            DataManager.Inst.PlayerData.ID, 
                            "11111111",
                            "11111111",
                            LoginDataCallBack);
                    }
                }
            }
        }
        else
        {
            // Reached by any result code other than OLD_VERSION, 0 or NEW_VERSION.
            ProcessServerError(cbData.Result.Message);
        }
    }
}
