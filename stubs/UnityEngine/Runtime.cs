// Stand-in for the Unity engine (UnityEngine): the player's services (application, log, prefs, screen, input, WWW, the Java bridge).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum SystemLanguage { Korean, English, Unknown }
	public enum KeyCode { None, Escape, Space, Return, Menu }

	public static class Application
	{
		static string s_DataPath;
		/// <summary>
		/// The platform is always Android, never the editor, and the language and version are fixed
		/// values, whatever machine this runs on; Unity reports the real device, language and
		/// bundle version.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Korean; } }
		public static string version { get { return "1.0"; } }

		/// <summary>The app's save folder: GAME_DATA_PATH, else a folder under the temp folder. The host or a test may set it.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_DataPath == null) s_DataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(s_DataPath);
				return s_DataPath;
			}
			// Unity has no setter for this path; setting it here also reloads PlayerPrefs from the
			// new folder.
			set { s_DataPath = value; PlayerPrefs.Load(); }
		}
		/// <summary>The link opens outside the game, which goes to the background; the user comes back a frame later.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("[Application] OpenURL " + url);
			// Nothing is opened; the link is only logged, then the game pauses and resumes a frame
			// later. Unity hands the link to the system.
			Engine.RunOnMainThread(() => { Engine.Pause(true); Engine.RunOnMainThread(() => Engine.Pause(false)); });
		}
		/// <summary>
		/// Only logs the name; Unity writes a PNG file.
		/// </summary>
		public static void CaptureScreenshot(string filename) { Debug.Log("[Application] CaptureScreenshot " + filename); }
		public static void Quit() { Debug.Log("[Application] Quit"); Engine.Quit(); }
		/// <summary>
		/// Only logs; Unity loads the named scene.
		/// </summary>
		public static void LoadLevel(string name) { Debug.Log("[Application] LoadLevel " + name); }
	}

	public static class Debug
	{
		/// <summary>Where the log goes; standard output unless the host says otherwise.</summary>
		public static Action<string> output = s => Console.WriteLine(s);
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { output("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { output("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.exceptions.Add(e); output("Exception: " + e); }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
		public static void Break() { }
	}

	/// <summary>Kept in a file under persistentDataPath, written on every change, so a later start reads it back.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			s_Values = new Dictionary<string, JsonElement>();
			if (File.Exists(FilePath))
				s_Values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? s_Values;
		}
		static Dictionary<string, JsonElement> Values { get { if (s_Values == null) Load(); return s_Values; } }
		static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 size; Unity reports the real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
		public static bool autorotateToPortrait { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>No touches or keys unless the host gives them for the next frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static int s_KeysFrame = -1;
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return 0; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static Touch GetTouch(int i) { throw new ArgumentOutOfRangeException("i"); }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		/// <summary>
		/// True only in the frame after PressKey, the same as GetKeyDown; in Unity, GetKey stays
		/// true for every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysFrame == Time.frameCount && s_KeysDown.Contains(key); }
		/// <summary>Presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			if (s_KeysFrame != Time.frameCount + 1) s_KeysDown.Clear();
			s_KeysFrame = Time.frameCount + 1;
			s_KeysDown.Add(key);
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
	}

	/// <summary>
	/// Real HTTP through HttpClient, so the standard http_proxy setting applies. A request is done in the frame after it
	/// was made: the frame loop waits for it (at most <see cref="wallClockLimit"/> seconds), so runs repeat.
	/// </summary>
	public sealed class WWW : IDisposable
	{
		internal static readonly List<WWW> s_Pending = new List<WWW>();
		public static float wallClockLimit = 30f;

		readonly Task<(string, byte[])> m_Task;
		bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : new FormUrlEncodedContent(form.m_Fields)) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		/// <summary>
		/// The headers argument is ignored, so no custom headers are sent; Unity adds them to the
		/// request.
		/// </summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData == null ? null : new ByteArrayContent(postData)) { }
		WWW(string url, HttpContent content)
		{
			this.url = url;
			// The proxy setting that reaches the stand-ins takes https too, as plain http.
			if (url.StartsWith("https://") && !HttpClient.DefaultProxy.IsBypassed(new Uri("http://" + url.Substring(8)))) url = "http://" + url.Substring(8);
			HttpRequestMessage req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
			m_Task = Send(req);
			s_Pending.Add(this);
		}

		static async Task<(string, byte[])> Send(HttpRequestMessage req)
		{
			try
			{
				// A client per request, so a changed proxy setting applies to the next one.
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
				using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
				{
					byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!res.IsSuccessStatusCode) return (((int)res.StatusCode) + " " + res.ReasonPhrase, body);
					return (null, body);
				}
			}
			catch (Exception e) { return (e.InnerException != null ? e.InnerException.Message : e.Message, new byte[0]); }
		}

		internal static void CompletePending()
		{
			foreach (WWW w in s_Pending.ToArray())
			{
				if (!w.m_Task.Wait(TimeSpan.FromSeconds(wallClockLimit))) continue;
				w.m_Error = w.m_Task.Result.Item1;
				w.m_Bytes = w.m_Task.Result.Item2;
				w.m_Done = true;
				s_Pending.Remove(w);
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
		/// <summary>
		/// Always a new blank 2 by 2 texture; the received bytes are never decoded as an image, as
		/// Unity does.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public void Dispose() { s_Pending.Remove(this); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	/// <summary>
	/// The Java bridge. There is no Java here: a class name registered by a plugin stand-in answers the calls with
	/// its public methods of the same name; any other answers with defaults and logs the call.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, object> s_Classes = new Dictionary<string, object>();
		public static void Register(string className, object handler) { s_Classes[className] = handler; }

		internal readonly string m_ClassName;
		internal readonly object m_Handler;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			// The constructor arguments are ignored; Unity passes them to the Java constructor.
			s_Classes.TryGetValue(className, out m_Handler);
		}
		internal AndroidJavaObject(string className, object handler) { m_ClassName = className; m_Handler = handler; }

		object Invoke(string methodName, object[] args)
		{
			MethodInfo m = m_Handler == null ? null : m_Handler.GetType().GetMethods().FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) { Debug.Log("[Java] " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ") has no answer"); return null; }
			object[] converted = m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
			return m.Invoke(m.IsStatic ? null : m_Handler, converted);
		}

		static T As<T>(object result, string className)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return result == null ? default(T) : (T)(object)new AndroidJavaObject(className, result);
			return result == null ? default(T) : (T)Convert.ChangeType(result, typeof(T));
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args), m_ClassName); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args), m_ClassName); }
		public T GetStatic<T>(string fieldName) { return As<T>(Invoke("get_" + fieldName, new object[0]), m_ClassName); }
		public void Dispose() { }

		/// <summary>What a Java plugin does to answer: a message to a GameObject by name, delivered on the next frame.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			Engine.RunOnMainThread(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null) Debug.Log("[Java] UnitySendMessage: no object " + objectName);
				else go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
			});
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
