// Stand-in for the Unity engine (UnityEngine): physics, rendering, audio, animation and particles, kept plain.
// They keep their properties and draw, play or collide with nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class TrackedReference { }

	public class AnimationState : TrackedReference
	{
		internal float m_StartedAt = float.NegativeInfinity;
		public string name;
		public float speed = 1f;
		public float length;
		public float weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
		public float time { get { return Math.Max(0f, (Time.time - m_StartedAt) * speed); } set { m_StartedAt = Time.time - (speed == 0 ? 0 : value / speed); } }
		public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
		internal bool playing { get { return enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || time < length); } }
	}

	/// <summary>Plays a clip by name for the clip length it was given (a clip it doesn't know ends at once).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// A name never seen gets a new state, so this never gives null, unlike Unity,
				// which gives null for an unknown name.
				if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}
		public void AddClip(AnimationClip clip, string name) { AnimationState s = this[name]; s.clip = clip; s.length = clip.length; }
		public AnimationClip GetClip(string name) { AnimationState s; return m_States.TryGetValue(name, out s) ? s.clip : null; }
		public bool isPlaying { get { return m_States.Values.Any(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s; return m_States.TryGetValue(name, out s) && s.playing; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			// Stops every state whatever the mode; CrossFade below calls this with no fading,
			// unlike Unity, which blends.
			Stop();
			AnimationState s = this[name];
			s.enabled = true;
			s.m_StartedAt = Time.time;
			return true;
		}
		public bool Play(PlayMode mode) { return Play(); }
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			float end = m_States.Values.Where(s => s.playing).Select(s => s.m_StartedAt + s.length).DefaultIfEmpty(Time.time).Max();
			AnimationState st = this[name];
			st.enabled = true;
			st.m_StartedAt = end;
			return st;
		}
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in m_States.Values) s.enabled = false; }
		public void Stop(string name) { this[name].enabled = false; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return m_States.Values.ToList().GetEnumerator(); }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake;
		public float volume = 1f, pitch = 1f;
		/// <summary>
		/// Always false, and the methods below do nothing, unlike Unity, which plays the clip.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Stop() { }
		public void Pause() { }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour { public static float volume = 1f; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor;
		public int cullingMask = -1;
		public RenderTexture targetTexture;

		/// <summary>The camera tagged MainCamera; the missing scene's own camera comes back as a blank placeholder.</summary>
		public static Camera main
		{
			get
			{
				Camera[] all = FindObjectsOfType<Camera>();
				// Unity gives null when no camera is tagged MainCamera; here a placeholder camera
				// is made instead.
				Camera c = all.FirstOrDefault(x => x.gameObject.tag == "MainCamera");
				if (c != null) return c;
				GameObject go = GameObject.CreatePlaceholder("Main Camera");
				go.tag = "MainCamera";
				return go.AddComponent<Camera>();
			}
		}
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public void Render() { }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformDirection(p - transform.position);
			if (orthographic)
				return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Max(local.z, 1e-4f);
			return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.TransformDirection(local);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Ray ScreenPointToRay(Vector3 p) { Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)); return new Ray(o, (o - transform.position).normalized); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		/// <summary>
		/// Every name gives 0, unlike Unity, which gives the layer's index or -1 for a name it does
		/// not know.
		/// </summary>
		public static int NameToLayer(string name) { return 0; }
		public static implicit operator int(LayerMask m) { return m.value; }
	}

	/// <summary>Hits nothing: nothing collides by itself here.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = default(RaycastHit); return false; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
		public static void IgnoreCollision(Collider a, Collider b) { }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		/// <summary>
		/// A zero-sized box at the transform's position, unlike Unity's world bounding box of the
		/// collider; ClosestPointOnBounds likewise gives the position itself.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Vector3 ClosestPointOnBounds(Vector3 position) { return transform.position; }
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }
	public class MeshCollider : Collider { }

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	/// <summary>Move moves the transform by the motion and collides with nothing.</summary>
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 velocity { get; private set; }
		/// <summary>
		/// Always false, even after a downward Move, unlike Unity, where it is true when the last
		/// move touched ground.
		/// </summary>
		public bool isGrounded { get { return false; } }
		public CollisionFlags collisionFlags { get { return CollisionFlags.None; } }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
		/// <summary>
		/// Moves by the whole vector, y included, with no gravity, and returns false; Unity ignores
		/// y, applies gravity and returns whether grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return false; }
	}

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }

	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collider collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public CharacterController controller;
		public Vector3 point, normal, moveDirection;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true, detectCollisions = true, freezeRotation;
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag;
		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddTorque(Vector3 torque) { }
		public void Sleep() { }
		public void WakeUp() { }
	}
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Joint : Component { public Rigidbody connectedBody; public float breakForce = float.PositiveInfinity; }
	public class FixedJoint : Joint { }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, unlike Unity, which gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { color = source.color; shader = source.shader; mainTexture = source.mainTexture; }
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// Sets color whatever the property name, unlike Unity, which sets the named property;
		/// SetTexture likewise always sets mainTexture, and SetFloat keeps nothing.
		/// </summary>
		public void SetColor(string property, Color c) { color = c; }
		public void SetFloat(string property, float f) { }
		public void SetTexture(string property, Texture t) { mainTexture = t; }
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void SetPixel(int x, int y, Color c) { }
		/// <summary>
		/// True for any non-empty data, with width and height unchanged, unlike Unity, which
		/// decodes the image and resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		/// <summary>A blank image: the PNG signature alone, as nothing is drawn.</summary>
		public byte[] EncodeToPNG() { return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture { width = width, height = height }; }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class RenderSettings : Object
	{
		public static Color fogColor { get; set; }
		public static bool fog { get; set; }
		public static Material skybox { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows, receiveShadows;
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public bool isVisible { get { return false; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public bool loop;
		public float emissionRate, startSpeed, startSize;
		public bool enableEmission = true;
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text;
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
	}

	public class Light : Behaviour { public Color color; public float intensity = 1f; }
}
