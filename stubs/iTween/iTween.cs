// Stand-in for iTween (the tweening library): moves, scales, turns and counts values over time with the named
// ease types, and calls onupdate / oncomplete by name, as the library does. Paths are Catmull-Rom curves.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInExpo, easeOutExpo, easeInOutExpo, easeInSine, easeOutSine, easeInOutSine, linear, spring, easeInBack, easeOutBack, easeInOutBack, easeOutElastic, easeOutBounce, punch }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, MoveBy, Scale, RotateBy, Value }

	Kind m_Kind;
	Hashtable m_Args;
	float m_Time = 1f, m_Delay, m_Elapsed;
	EaseType m_Ease = EaseType.easeOutExpo;
	LoopType m_Loop = LoopType.none;
	bool m_Local, m_RealTime, m_Started;
	Vector3 m_From, m_To;
	int m_Direction = 1;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 original = target.transform.localScale;
		Hashtable to = (Hashtable)args.Clone();
		to["scale"] = original;
		to.Remove("x"); to.Remove("y"); to.Remove("z");
		target.transform.localScale = Target(args, original, "scale");
		Launch(target, Kind.Scale, to);
	}

	public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) Destroy(t); }
	public static void Stop() { foreach (iTween t in FindObjectsOfType<iTween>()) Destroy(t); }

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null) return;
		iTween t = target.AddComponent<iTween>();
		t.m_Kind = kind;
		t.m_Args = args;
		// Only time is read: a speed argument is ignored, where iTween works out the duration from
		// it.
		if (args.ContainsKey("time")) t.m_Time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) t.m_Delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easetype")) t.m_Ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
		if (args.ContainsKey("looptype")) t.m_Loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
		t.m_Local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.m_RealTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
	}

	static Vector3 Target(Hashtable args, Vector3 current, string whole)
	{
		if (args.ContainsKey(whole))
		{
			object v = args[whole];
			return v is Transform ? ((Transform)v).position : (Vector3)v;
		}
		Vector3 r = current;
		if (args.ContainsKey("x")) r.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) r.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) r.z = Convert.ToSingle(args["z"]);
		return r;
	}

	static Vector3 Amount(Hashtable args)
	{
		if (args.ContainsKey("amount")) return (Vector3)args["amount"];
		return Target(args, Vector3.zero, "amount");
	}

	static Vector3 AsVector(object v) { return v is Vector3 ? (Vector3)v : new Vector3(Convert.ToSingle(v), 0, 0); }

	void Begin()
	{
		m_Started = true;
		Transform t = transform;
		switch (m_Kind)
		{
			case Kind.Move:
				m_From = m_Local ? t.localPosition : t.position;
				// A path argument is ignored, so the object moves straight to the target; iTween's
				// MoveTo follows the given path.
				m_To = Target(m_Args, m_From, "position");
				break;
			case Kind.MoveBy: m_From = t.position; m_To = m_From + t.rotation * Amount(m_Args); break;
			case Kind.Scale: m_From = t.localScale; m_To = Target(m_Args, m_From, "scale"); break;
			case Kind.RotateBy: m_From = t.localEulerAngles; m_To = m_From + Amount(m_Args) * 360f; break;
			case Kind.Value: m_From = AsVector(m_Args["from"]); m_To = AsVector(m_Args["to"]); break;
		}
		Call("onstart", null);
	}

	void Update()
	{
		float dt = m_RealTime ? Engine.frameTime : Time.deltaTime;
		if (m_Delay > 0f) { m_Delay -= dt; return; }
		if (!m_Started) Begin();
		m_Elapsed += dt;
		float p = m_Time <= 0f ? 1f : Mathf.Clamp01(m_Elapsed / m_Time);
		float e = Ease(m_Ease, m_Direction > 0 ? p : 1f - p);
		Apply(m_From + (m_To - m_From) * e);
		if (p < 1f) return;
		if (m_Loop == LoopType.none) { Call("oncomplete", m_Args["oncompleteparams"]); Destroy(this); return; }
		if (m_Loop == LoopType.pingPong) m_Direction = -m_Direction;
		m_Elapsed = 0f;
	}

	void Apply(Vector3 v)
	{
		Transform t = transform;
		switch (m_Kind)
		{
			case Kind.Move: if (m_Local) t.localPosition = v; else t.position = v; break;
			case Kind.MoveBy: t.position = v; break;
			case Kind.Scale: t.localScale = v; break;
			case Kind.RotateBy: t.localEulerAngles = v; break;
			case Kind.Value:
				object arg = m_Args["from"] is Vector3 ? (object)v : m_Args["from"] is int ? (object)Mathf.RoundToInt(v.x) : (object)v.x;
				Call("onupdate", arg);
				break;
		}
	}

	void Call(string key, object arg)
	{
		if (!m_Args.ContainsKey(key) || m_Args[key] == null) return;
		GameObject target = m_Args.ContainsKey(key + "target") ? (GameObject)m_Args[key + "target"] : gameObject;
		if (target != null) target.SendMessage(m_Args[key].ToString(), arg, SendMessageOptions.DontRequireReceiver);
	}

	public static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: { float u = t - 1f; return u * u * u + 1f; }
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
			case EaseType.easeInOutQuart: { if (t < 0.5f) return 8f * t * t * t * t; float u = t - 1f; return 1f - 8f * u * u * u * u; }
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * t + 10f);
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return 0.5f * (1f - Mathf.Cos(Mathf.PI * t));
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
			case EaseType.easeInOutBack: return t < 0.5f ? 0.5f * (4f * t * t * ((s * 1.525f + 1f) * 2f * t - s * 1.525f)) : 0.5f * ((2f * t - 2f) * (2f * t - 2f) * ((s * 1.525f + 1f) * (2f * t - 2f) + s * 1.525f) + 2f);
			case EaseType.easeOutElastic: return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			case EaseType.spring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case EaseType.punch: return t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
		}
		return t;
	}

	// The path through the given points, with an extra point mirrored at each end.
	static Vector3[] Controls(Vector3[] path)
	{
		Vector3[] c = new Vector3[path.Length + 2];
		Array.Copy(path, 0, c, 1, path.Length);
		c[0] = path[0] + (path[0] - path[1]);
		c[c.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);
		return c;
	}

	static Vector3 Interp(Vector3[] c, float t)
	{
		int sections = c.Length - 3;
		int i = Math.Min((int)Math.Floor(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = c[i], b = c[i + 1], d = c[i + 2], e = c[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * d + e) * (u * u * u) + (2f * a - 5f * b + 4f * d - e) * (u * u) + (-a + d) * u + 2f * b);
	}

	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length < 2) return path.Length == 1 ? path[0] : Vector3.zero;
		return Interp(Controls(path), Mathf.Clamp01(percent));
	}

	public static float PathLength(Vector3[] path)
	{
		if (path.Length < 2) return 0f;
		Vector3[] c = Controls(path);
		int steps = path.Length * 20;
		float length = 0f;
		Vector3 prev = Interp(c, 0f);
		for (int i = 1; i <= steps; i++)
		{
			Vector3 p = Interp(c, (float)i / steps);
			length += Vector3.Distance(prev, p);
			prev = p;
		}
		return length;
	}
}
