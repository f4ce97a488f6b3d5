// Stand-in for the Unity engine (UnityEngine): Instantiate's copy, Resources and the blank placeholders for missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty); } }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".xml", ".txt", ".json", ".bytes", ".csv" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, (Type, Action<GameObject>)> s_RootComponents = new Dictionary<string, (Type, Action<GameObject>)>(StringComparer.OrdinalIgnoreCase);

		/// <summary>A folder read before the game's embedded resources (optional).</summary>
		public static string folder;

		/// <summary>Names the one component that the missing scene or prefab at this path holds at its root (or none), and
		/// what builds the objects and values that its editor would have set (or null).</summary>
		public static void SetPlaceholderComponent(string path, Type component, Action<GameObject> parts = null) { s_RootComponents[path] = (component, parts); s_Cache.Remove(path); }

		internal static void ClearCache() { s_Cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Object cached;
			if (s_Cache.TryGetValue(path, out cached) && type.IsInstanceOfType(cached)) return cached;
			Object asset = null;
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string text = ReadText(path);
				if (text != null) asset = new TextAsset { name = Path.GetFileName(path), text = text };
			}
			(Type, Action<GameObject>) root;
			bool named = s_RootComponents.TryGetValue(path, out root);
			// Art named with its type (a texture, say) is a blank of that type; anything else missing is a prefab.
			if (asset == null) asset = Placeholders.Asset(path, type != typeof(Object) ? type : named && root.Item1 != null && !typeof(Component).IsAssignableFrom(root.Item1) ? root.Item1 : typeof(GameObject));
			if (asset is GameObject)
			{
				if (named)
				{
					if (root.Item1 != null) ((GameObject)asset).AddComponent(root.Item1);
					if (root.Item2 != null) root.Item2((GameObject)asset);
				}
			}
			s_Cache[path] = asset;
			return asset;
		}

		static string ReadText(string path)
		{
			foreach (string ext in s_TextExtensions)
			{
				if (folder != null && File.Exists(Path.Combine(folder, path + ext))) return File.ReadAllText(Path.Combine(folder, path + ext));
				string name = "Resources/" + path + ext;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.IsDynamic) continue;
					using (Stream s = a.GetManifestResourceStream(name))
						if (s != null) using (StreamReader r = new StreamReader(s)) return r.ReadToEnd();
				}
			}
			return null;
		}

		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Blank stand-ins for the prefabs, scenes and art that the project lacks.</summary>
	public static class Placeholders
	{
		const int MaxDepth = 8;
		/// <summary>Names that the game gives the objects it shows (its popups): a placeholder never holds one of its own.</summary>
		public static readonly HashSet<string> namedWhenShown = new HashSet<string>();
		static int s_Depth;

		internal static Object Asset(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, true);
				go.m_Placeholder = true;
				if (type == typeof(GameObject)) return go;
				return type.IsAbstract ? null : go.GetComponent(type);
			}
			if (type.IsAbstract) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
			if (f.IsDefined(typeof(NonSerializedAttribute))) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t.Namespace != typeof(Object).Namespace; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) yield return f;
		}

		/// <summary>Fills a component's null engine-object fields, arrays, lists and strings, as the prefab would have.</summary>
		internal static void FillFields(Component c)
		{
			if (s_Depth >= MaxDepth || c.GetType().Assembly == typeof(Object).Assembly) return;
			s_Depth++;
			try
			{
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					if (f.GetValue(c) != null) continue;
					Type t = f.FieldType;
					object value = null;
					if (t == typeof(string)) value = string.Empty;
					else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
					else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract) value = Make(c.gameObject, f.Name, t);
					if (value != null) f.SetValue(c, value);
				}
			}
			finally { s_Depth--; }
		}

		/// <summary>The game's own script of this type on the object or above it, else (wholeTree) anywhere in its placeholder tree, or null.</summary>
		internal static Component FindScript(GameObject owner, Type t, bool wholeTree)
		{
			if (!typeof(Component).IsAssignableFrom(t) || t.Assembly == typeof(Component).Assembly || t.Assembly == typeof(UIWidget).Assembly) return null;
			for (Transform up = owner.transform; up != null; up = up.parent)
				foreach (Component c in up.gameObject.m_Components)
					if (!c.m_Destroyed && t.IsInstanceOfType(c)) return c;
			if (!wholeTree) return null;
			foreach (GameObject go in owner.transform.root.Descendants(true))
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}

		static bool IsMenu(Type t)
		{
			for (Type b = t; b != null; b = b.BaseType) if (b.Name == "MenuBase") return true;
			return false;
		}

		static object Make(GameObject owner, string name, Type t)
		{
			// A scene holds one of each of the game's own scripts: a field of such a type points at the one
			// already in the placeholder tree (menus refer to each other), while widgets and objects are made per field.
			Component script = FindScript(owner, t, true);
			if (script != null) return script;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject child = new GameObject(name, false);
				child.m_Placeholder = true;
				child.transform.SetParent(owner.transform, false);
				// A scene's first menu is the open one; the game's other menus wait hidden until something opens them.
				if (IsMenu(t) && owner.transform.root.Descendants(true).Any(go => go.m_Components.Any(c => IsMenu(c.GetType())))) child.m_ActiveSelf = false;
				if (t == typeof(GameObject)) return child;
				if (t == typeof(Transform)) return child.transform;
				return child.GetComponent(t);
			}
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}
	}

	/// <summary>Object.Instantiate: copies a hierarchy and its scripts' serialized fields, pointing references inside it at the copies.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (root == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyTree(root, null, map);
			clone.name = root.name + "(Clone)";
			clone.m_Instantiated = true;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
			{
				Component src = pair.Key as Component;
				if (src == null || src is Transform) continue;
				Component dst = (Component)pair.Value;
				foreach (FieldInfo f in Placeholders.SerializedFields(src.GetType()))
					f.SetValue(dst, Remap(f.GetValue(src), map));
			}
			// The clone enters the scene: its scripts wake up, root first.
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
			{
				if (pair.Value is Component && !(pair.Value is Transform)) Engine.OnComponentAdded((Component)pair.Value);
			}
			foreach (GameObject go in clone.transform.Descendants(true)) go.m_WasActive = go.activeInHierarchy;
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.m_Placeholder = src.m_Placeholder;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			if (parent != null) dst.transform.SetParent(parent, false);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = dst;
				if (c is Behaviour) ((Behaviour)copy).SetEnabledSilently(((Behaviour)c).enabled);
				dst.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children.ToArray()) CopyTree(child.gameObject, dst.transform, map);
			return dst;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array a = value as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
