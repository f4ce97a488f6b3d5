/*
 * Routes startup after the server notice arrives. A notice result code of 100 fades the camera and
 * quits. On iPhone or Android, the next step depends on whether the messenger session is valid. On
 * other platforms, a fixed friend list and player ID are loaded and the game-server login starts.
 */
using System.Collections.Generic;

public partial class LoginMenu : MenuBase
{
	private void NoticeMessageDele()
	{
		VersionCheckCBData notice = DataManager.Inst.Notice;
		if (notice.Result.Code == NoticeResultCodeGoURL)
		{
			Utils.CameraUtils.FadeCameraQuit(0.1f);
		}
		else if (Global.Inst.IsIPhone() || Global.Inst.IsAndroid())
		{
			if (NorrodorKakao.IsKakaoValid())
			{
				// The loading status is set before the asynchronous profile request, and
				// KakaoMyInfoCallBack continues the flow.
				SetLoadingStatus(LoadingType.KakaoMyInfo);
				NorrodorKakao.KakaoMyInfo(KakaoMyInfoCallBack);
			}
			else
			{
				// Without a valid session, nothing more happens until the user presses the sign-in
				// button.
				ActivateKakaoButton(true);
			}
		}
		else
		{
			SetLoadingStatus(LoadingType.ServerLogin);
			string jsonString = "{\"status\":0,\"friends_count\":4,\"app_friends_info\":[{\"user_id\":10000000000000001,\"nickname\":\"Tester One\",\"friend_nickname\":\"\",\"profile_image_url\":\"http://images.example/profile/1.jpg\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHED00001\"},{\"user_id\":10000000000000002,\"nickname\":\"Tester Two\",\"friend_nickname\":\"\",\"profile_image_url\":\"http://images.example/profile/2.jpg\",\"message_blocked\":true,\"hashed_talk_user_id\":\"HASHED00002\"}],\"friends_info\":[{\"user_id\":-10000000000000003,\"nickname\":\"Tester Three\",\"friend_nickname\":\"\",\"profile_image_url\":\"\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHED00003\",\"supported_device\":false},{\"user_id\":-10000000000000004,\"nickname\":\"Tester Four\",\"friend_nickname\":\"\",\"profile_image_url\":\"http://images.example/profile/4.jpg\",\"message_blocked\":false,\"hashed_talk_user_id\":\"HASHED00004\",\"supported_device\":false}]}";
			Dictionary<string, object> dic = JsonUtil.JsonDeserialize(jsonString);
			// The parsed friends are written into the shared player data before login, so the
			// login callback can use them.
			KakaoUtil.SetKakaoFriendsData(dic, DataManager.Inst.PlayerData);
			DataManager.Inst.PlayerData.ID = "10000000000000099";
			if (DataManager.Inst.PlayerData.ID != string.Empty)
			{
				Global.Inst.NetworkMgr.Login(DataManager.Inst.PlayerData.ID, "11111111", "11111111", LoginDataCallBack);
			}
			else
			{
				// Clears the stored access token, then forces an assert and shows an alert whose
				// handler is EmptyUseIDErrorDele.
				DataManager.Inst.ConfigData.AcessToken = string.Empty;
				DebugUtils.AssertFailForcely(string.Format("NoticeMessageDele Errror  - device_id : {0}", Global.Inst.GetDeviceID()));
				AlertPopup alertPopup = Global.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				alertPopup.SetMessageText("카카오 사용자 정보를 불러오지 못했습니다.\n앱을 다시 실행시켜주세요");
				alertPopup.SetDelegate(EmptyUseIDErrorDele);
			}
		}
	}
}
