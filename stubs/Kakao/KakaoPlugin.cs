// Stand-in for the Kakao messenger Java plugin (com.norrodor.kakao.KakaoPlugin) behind NorrodorKakao: the sign-in
// service is not rebuilt. It keeps a local test user and friends from kakao-user.json, answers as the plugin does,
// by a message to the KakaoEventListener object, and answers payment as not paid.
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Stubs.Kakao
{
	/// <summary>
	/// At module load, one instance registers under the Java class name and reads its user, its
	/// friends and its starting sign-in state from the embedded kakao-user.json. Most calls answer
	/// at once through UnitySendMessage with a JSON status, where 0 means success. While signed
	/// out, info, friends, messages and posting answer status 200 in place of their usual result.
	/// </summary>
	public class KakaoPlugin
	{
		static KakaoPlugin s_Instance;
		readonly JsonObject m_Settings;
		bool m_LoggedIn;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RegisterWithBridge() { s_Instance = new KakaoPlugin(); AndroidJavaObject.Register("com.norrodor.kakao.KakaoPlugin", s_Instance); }

		KakaoPlugin()
		{
			using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Stubs.Kakao.kakao-user.json"))
			using (StreamReader r = new StreamReader(s))
				m_Settings = JsonNode.Parse(r.ReadToEnd()).AsObject();
			m_LoggedIn = (bool)m_Settings["logged_in"];
		}

		public static KakaoPlugin instance() { return s_Instance; }

		static void Answer(JsonObject o) { AndroidJavaObject.UnitySendMessage("KakaoEventListener", "KakaoEvent", o.ToJsonString()); }
		static JsonObject Status(int status, string message = null)
		{
			JsonObject o = new JsonObject { ["status"] = status };
			if (message != null) o["message"] = message;
			return o;
		}
		JsonObject Guarded(JsonObject ok) { return m_LoggedIn ? ok : Status(200, "not logged in"); }

		public void InitKakao(bool debug, string clientId, string clientSecret, string redirectUri, string prefKey) { Debug.Log("[Kakao] InitKakao " + clientId); }
		public bool kakaoIsValid() { return m_LoggedIn; }
		public void kakaoLogin() { m_LoggedIn = true; Answer(Status(0)); }
		public void kakaoLogout() { m_LoggedIn = false; Answer(Status(0)); }
		public void kakaoUnregist() { bool was = m_LoggedIn; m_LoggedIn = false; Answer(was ? Status(0) : Status(200, "not logged in")); }
		public void kakaoMyinfo()
		{
			JsonObject me = m_Settings["me"].DeepClone().AsObject();
			me["status"] = 0;
			Answer(Guarded(me));
		}
		public void kakaoFriends()
		{
			JsonObject o = Status(0);
			o["app_friends_info"] = m_Settings["app_friends_info"].DeepClone();
			o["friends_info"] = m_Settings["friends_info"].DeepClone();
			o["friends_count"] = m_Settings["app_friends_info"].AsArray().Count + m_Settings["friends_info"].AsArray().Count;
			Answer(Guarded(o));
		}
		public void kakaoSendMessage(string userId, string message, string executeUrl) { SendTo(userId); }
		public void kakaoSendLinkMessage(string userId, string message, string templateId, string imageUrl, int width, int height) { SendTo(userId); }
		void SendTo(string userId)
		{
			JsonObject friend = m_Settings["app_friends_info"].AsArray().Concat(m_Settings["friends_info"].AsArray())
				.Select(f => f.AsObject()).FirstOrDefault(f => f["user_id"].ToString() == userId);
			if (friend == null) Answer(Guarded(Status(-10, "friend not found")));
			else if ((bool)friend["message_blocked"]) Answer(Guarded(Status(-16, "message blocked")));
			else Answer(Guarded(Status(0)));
		}
		public void kakaoSendPayment(string platform, float price, string currency) { Answer(Status(-500, "payment not paid")); }
		public void kakaoPosting(string executeUrl, byte[] image) { Answer(Guarded(Status(0))); }
	}
}
