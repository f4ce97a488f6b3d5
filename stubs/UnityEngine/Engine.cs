// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, its messages, coroutines, invokes, time and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal object m_Wait;
		internal float m_ResumeAt;
		internal bool m_Done;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The type passed here is dropped, so nothing can add the required component, unlike Unity,
	/// which adds it when the script is added to a GameObject.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal readonly List<Engine.PendingInvoke> m_Invokes = new List<Engine.PendingInvoke>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_MethodName == methodName) Engine.StopCoroutine(c); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Stack.Contains(routine)) Engine.StopCoroutine(c); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutine(routine); }
		public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) Engine.StopCoroutine(c); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_Invokes.Add(new Engine.PendingInvoke { m_Method = methodName, m_At = Time.time + time, m_Rate = repeatRate });
		}
		public void CancelInvoke() { m_Invokes.Clear(); }
		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.m_Method == methodName); }
		public bool IsInvoking() { return m_Invokes.Count > 0; }
		public bool IsInvoking(string methodName) { return m_Invokes.Any(i => i.m_Method == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Calls a script's message methods by name, private ones too, as Unity does.</summary>
	public static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			MethodInfo m;
			if (s_Cache.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			s_Cache[(type, name)] = m;
			return m;
		}

		/// <summary>Calls the method if the script has it; a throw is logged, as the engine does, and play goes on.</summary>
		public static bool Send(MonoBehaviour target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value };
			try
			{
				object result = m.Invoke(target, args);
				// Any message that returns an IEnumerator is run as a coroutine here, Awake and
				// Update included, unlike Unity, which lets only some messages, such as Start, be
				// coroutines.
				if (result is IEnumerator) Engine.StartCoroutine(target, (IEnumerator)result, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		/// <summary>
		/// This never restarts, because nothing here loads a level, unlike Unity, where it counts
		/// from the last scene load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float unscaledDeltaTime { get { return Engine.frameTime; } }
	}

	/// <summary>
	/// The frame loop that the Unity player would run. The host (or a test) steps it; every frame lasts
	/// <see cref="frameTime"/> seconds of game time, so runs repeat.
	/// </summary>
	public static class Engine
	{
		internal class PendingInvoke { internal string m_Method; internal float m_At, m_Rate; }

		public static float frameTime = 1f / 30f;
		public static bool quitRequested { get; internal set; }
		/// <summary>Exceptions the game's scripts threw (logged, as the engine does).</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(Object, float)> s_Destroy = new List<(Object, float)>();
		static readonly Queue<Action> s_MainThread = new Queue<Action>();

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed && !g.transform.root.gameObject.m_IsAsset).ToArray(); }
		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type)) return SceneObjects().Where(g => g.activeInHierarchy).Cast<Object>();
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components)
				.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)).Cast<Object>();
		}

		/// <summary>Runs an action on the main loop at the start of the next frame (answers of native plugins).</summary>
		public static void RunOnMainThread(Action a) { lock (s_MainThread) s_MainThread.Enqueue(a); }

		/// <summary>Forgets every object and restarts time: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) go.m_Destroyed = true;
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Destroy.Clear();
			lock (s_MainThread) s_MainThread.Clear();
			exceptions.Clear();
			Time.time = 0; Time.realtimeSinceStartup = 0; Time.frameCount = 0; Time.timeScale = 1f; Time.deltaTime = 0;
			quitRequested = false;
			WWW.s_Pending.Clear();
			Resources.ClearCache();
			PlayerPrefs.Load();
		}

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			s_Behaviours.Add(mb);
			if (c.gameObject.activeInHierarchy)
			{
				mb.m_Awoken = true;
				Messages.Send(mb, "Awake", null);
				if (mb.enabled && !mb.m_Destroyed) Messages.Send(mb, "OnEnable", null);
			}
		}

		internal static void OnEnabledChanged(MonoBehaviour mb, bool enabled)
		{
			if (!mb.m_Awoken) return;
			Messages.Send(mb, enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void RefreshActivation(GameObject go)
		{
			bool now = go.activeInHierarchy;
			if (now != go.m_WasActive)
			{
				go.m_WasActive = now;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed) continue;
					if (now)
					{
						if (!mb.m_Awoken) { mb.m_Awoken = true; Messages.Send(mb, "Awake", null); }
						if (mb.enabled) Messages.Send(mb, "OnEnable", null);
					}
					else
					{
						if (mb.enabled && mb.m_Awoken) Messages.Send(mb, "OnDisable", null);
						foreach (Coroutine co in mb.m_Coroutines.ToArray()) StopCoroutine(co);
					}
				}
			}
			foreach (Transform t in go.transform.m_Children.ToArray()) RefreshActivation(t.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj == null) return;
			s_Destroy.Add((obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				go.transform.m_Destroyed = true;
				go.m_Destroyed = true;
				s_Objects.Remove(go);
				return;
			}
			MonoBehaviour mb = obj as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy) Messages.Send(mb, "OnDisable", null);
				if (mb.m_Awoken) Messages.Send(mb, "OnDestroy", null);
				foreach (Coroutine co in mb.m_Coroutines.ToArray()) StopCoroutine(co);
				s_Behaviours.Remove(mb);
			}
			Component comp = obj as Component;
			if (comp != null && comp.gameObject != null) comp.gameObject.m_Components.Remove(comp);
			obj.m_Destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			Coroutine co = new Coroutine { m_Owner = owner, m_MethodName = methodName };
			co.m_Stack.Push(routine);
			owner.m_Coroutines.Add(co);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co)
		{
			co.m_Done = true;
			co.m_Owner.m_Coroutines.Remove(co);
			s_Coroutines.Remove(co);
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); StopCoroutine(co); return; }
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { StopCoroutine(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
				co.m_Wait = y;
				if (y is WaitForSeconds) co.m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			// WaitForFixedUpdate falls through to here and resumes in the pass after Update, like
			// a yielded null. Unity resumes it after the physics step that follows FixedUpdate.
			return true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) continue;
				if (Ready(co, endOfFrame)) Advance(co);
			}
		}

		static bool Live(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy; }

		static void Call(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (Live(mb) && mb.m_Started) Messages.Send(mb, message, null);
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += frameTime;
			Time.frameCount++;

			WWW.CompletePending();
			Action[] queued;
			lock (s_MainThread) { queued = s_MainThread.ToArray(); s_MainThread.Clear(); }
			foreach (Action a in queued)
			{
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}

			// Start: scripts on children before those on their parents (a scene's root script starts last).
			foreach (MonoBehaviour mb in s_Behaviours.Where(b => !b.m_Started).OrderByDescending(b => Depth(b.transform)).ToArray())
				if (Live(mb) && !mb.m_Started) { mb.m_Started = true; Messages.Send(mb, "Start", null); }
			// FixedUpdate runs exactly once per frame here, even when timeScale is 0.
			// Time.deltaTime keeps the frame's value during it, and fixedDeltaTime is never read.
			// Unity instead runs FixedUpdate zero or more times per frame in fixedDeltaTime steps
			// of scaled time.
			Call("FixedUpdate");
			Call("Update");
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (PendingInvoke inv in mb.m_Invokes.ToArray())
				{
					if (Time.time < inv.m_At) continue;
					if (inv.m_Rate < 0f) mb.m_Invokes.Remove(inv); else inv.m_At += Math.Max(inv.m_Rate, frameTime);
					Messages.Send(mb, inv.m_Method, null);
				}
			}
			ResumeCoroutines(false);
			Call("LateUpdate");
			GUI.BeginFrame();
			// OnGUI is sent once per frame here. Unity sends it several times per frame, once for
			// each GUI event such as layout, repaint and input.
			Call("OnGUI");
			GUI.EndFrame();
			ResumeCoroutines(true);

			foreach ((Object, float) d in s_Destroy.ToArray())
				if (Time.time >= d.Item2) { s_Destroy.Remove(d); DestroyNow(d.Item1); }
		}

		static int Depth(Transform t) { int depth = 0; for (; t != null && t.parent != null; t = t.parent) depth++; return depth; }

		public static void RunFrames(int frames) { for (int i = 0; i < frames && !quitRequested; i++) Step(); }
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / frameTime)); }

		/// <summary>Steps until the condition holds or the game time runs out; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			int frames = (int)Math.Ceiling(maxSeconds / frameTime);
			for (int i = 0; i < frames && !quitRequested; i++)
			{
				if (condition()) return true;
				Step();
			}
			return condition();
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed) Messages.Send(mb, "OnApplicationQuit", null);
			// Then the player destroys what is left.
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null)) DestroyNow(go);
			quitRequested = true;
		}

		/// <summary>Sends OnApplicationPause to every script, as the player does when the app goes to the background.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed) Messages.Send(mb, "OnApplicationPause", paused);
		}
	}
}
