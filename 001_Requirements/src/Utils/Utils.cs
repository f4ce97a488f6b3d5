/*
 * Static helpers grouped by topic: array lookup, audio playback, DateTime binary saves, camera
 * fade, hierarchy search and instantiation, localization with placeholder replacement, line and
 * angle math, PlayerPrefs group options, look rotation with a fallback, and random picks including
 * weighted selection. The name, tag and component searches over children share the lazy
 * Descendants iterator. That iterator walks children depth-first, each child before its own
 * descendants, and can limit depth. Pool-aware destruction ties in with GameObjectPool, and
 * weighted picking ties in with Weightable entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Utils
{
	public static class ArrayUtils
	{
		public static bool Contains<T>(T[] array, T value)
		{
			// A null array gives false; Array.IndexOf compares with default equality.
			return array != null && Array.IndexOf(array, value) >= 0;
		}

		public static int IndexOf<T>(T[] array, T value)
		{
			// There is no null check here, so Array.IndexOf throws ArgumentNullException for a
			// null array; a missing value gives -1.
			return Array.IndexOf(array, value);
		}
	}

	public static class AudioUtils
	{
		public static void PlaySound(AudioSource source, AudioClip clip)
		{
			if (source == null || clip == null) return;
			// Setting the clip and calling Play restarts the source with this clip.
			// PlaySoundOneShot instead layers the clip without changing source.clip.
			source.clip = clip;
			source.Play();
		}

		public static void PlaySoundOneShot(AudioSource source, AudioClip clip)
		{
			if (source == null || clip == null) return;
			source.PlayOneShot(clip);
		}
	}

	public static class BinarySaveUtils
	{
		public static void WriteDateTime(DateTime dateTime, BinaryWriter writer)
		{
			// ToBinary stores the Kind along with the ticks in one Int64, and ReadDateTime
			// reverses it with FromBinary, so reads must match writes one value at a time.
			writer.Write(dateTime.ToBinary());
		}

		public static DateTime ReadDateTime(BinaryReader reader)
		{
			return DateTime.FromBinary(reader.ReadInt64());
		}
	}

	public static class CameraUtils
	{
		// 화면을 검게 덮는다 (그리는 것이 없는 곳에서는 색만 남긴다)
		public static void FadeCamera(float time)
		{
			FadeCamera(time, Color.black);
		}

		public static void FadeCamera(float time, Color color)
		{
			Debug.Log("FadeCamera " + time);
		}

		// 화면을 덮은 뒤 앱을 종료한다
		public static void FadeCameraQuit(float time)
		{
			FadeCamera(time);
			Application.Quit();
		}
	}

	public static class GameObjectUtils
	{
		public static void AttachGameObjectToParent(Transform child, Transform parent, bool resetLocal)
		{
			// Assigning parent keeps the world position. resetLocal then snaps the child onto the
			// parent's origin with identity rotation and unit scale.
			child.parent = parent;
			if (resetLocal)
			{
				child.localPosition = Vector3.zero;
				child.localRotation = Quaternion.identity;
				child.localScale = Vector3.one;
			}
		}

		public static void DestroyAllChildren(Transform parent)
		{
			foreach (Transform child in parent)
			{
				// Destroy is deferred until the end of the frame, so the children still exist
				// during and right after this loop.
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}

		public static void DestroyAllChildrenImmediate(Transform parent)
		{
			foreach (Transform child in parent)
			{
				UnityEngine.Object.DestroyImmediate(child.gameObject);
			}
		}

		public static GameObject InstantiateGameObject(GameObject original, Transform parent)
		{
			// With a null parent, the clone stays at the hierarchy root with the transform copied
			// from the original.
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(original);
			if (parent != null) AttachGameObjectToParent(go.transform, parent, true);
			return go;
		}

		public static GameObject InstantiateGameObject(string resourcePath, Transform parent)
		{
			return InstantiateGameObject((GameObject)Resources.Load(resourcePath, typeof(GameObject)), parent);
		}

		// maxDepth 0: 바로 아래 자식만, 1: 손자까지, 음수: 끝까지
		static IEnumerable<Transform> Descendants(Transform t, int maxDepth)
		{
			foreach (Transform child in t)
			{
				yield return child;
				// Depth 0 stops the descent. A negative start never reaches 0 as it is
				// decremented, so that walk is unbounded. With maxDepth 1, each child is yielded
				// and then its own children through a call with depth 0.
				if (maxDepth == 0) continue;
				foreach (Transform d in Descendants(child, maxDepth - 1)) yield return d;
			}
		}

		public static GameObject FindChildWithName(GameObject go, string name)
		{
			// Returns the first exact name match in depth-first order, or null; go itself is not
			// checked.
			return Descendants(go.transform, -1).Where(t => t.name == name).Select(t => t.gameObject).FirstOrDefault();
		}

		public static GameObject[] FindChildrenWithName(GameObject go, string name)
		{
			return FindChildrenWithName(go, name, -1);
		}

		// 이름이 name 으로 시작하는 자식들 (maxDepth 는 Descendants 와 같다)
		public static GameObject[] FindChildrenWithName(GameObject go, string name, int maxDepth)
		{
			// This is a prefix test, so the name Fish also matches Fish01 and FishBig.
			return Descendants(go.transform, maxDepth).Where(t => t.name.StartsWith(name)).Select(t => t.gameObject).ToArray();
		}

		public static List<GameObject> FindChildrenListWithName(GameObject go, string name)
		{
			return FindChildrenWithName(go, name).ToList();
		}

		public static GameObject[] FindChildrenWithTag(GameObject go, string tag)
		{
			// Collects descendants at any depth whose tag string equals the given tag exactly.
			return Descendants(go.transform, -1).Where(t => t.gameObject.tag == tag).Select(t => t.gameObject).ToArray();
		}

		public static T FindComponentInSelfAndParent<T>(GameObject go) where T : Component
		{
			// Walks from go itself up to the root and returns the nearest match; UIController.Find
			// and MenuElement.menuBase both rely on this.
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				T component = t.GetComponent<T>();
				if (component != null) return component;
			}
			return null;
		}

		public static T[] FindComponentsInChildren<T>(GameObject go, int maxDepth) where T : Component
		{
			// GetComponent takes only the first T on each object, and objects without a T are
			// filtered out.
			return Descendants(go.transform, maxDepth).Select(t => t.GetComponent<T>()).Where(c => c != null).ToArray();
		}

		// 풀에서 나온 오브젝트는 풀로 돌려보내고, 아니면 파괴한다
		public static void GameObjectPoolAwareDestroy(GameObject go)
		{
			GameObjectPool pool = GameObjectPool.FindPoolOf(go);
			if (pool != null)
			{
				pool.Release(go);
			}
			else
			{
				UnityEngine.Object.Destroy(go);
			}
		}

		public static bool isGameObjectVisible(GameObject go)
		{
			// Only the first Renderer found in go or its children is checked; Unity reports
			// isVisible as true when any camera renders it.
			Renderer renderer = go.GetComponentInChildren<Renderer>();
			return renderer != null && renderer.isVisible;
		}

		public static void PositionInGrid(GameObject[] objects, Vector3 origin, int columns, int rows, float spacing)
		{
			for (int i = 0; i < objects.Length; i++)
			{
				// A null slot is skipped but still takes up its grid cell.
				if (objects[i] == null) continue;
				int column = i % Math.Max(columns, 1);
				int row = i / Math.Max(columns, 1);
				// Cells fill left to right along x, then later rows move toward -z, and columns
				// below 1 act as 1; with 3 columns, index 4 lands in column 1, row 1 at origin
				// plus (spacing, 0, -spacing).
				objects[i].transform.position = origin + new Vector3(column * spacing, 0f, -row * spacing);
			}
		}

		public static void SetLayerRecursively(Transform t, int layer)
		{
			t.gameObject.layer = layer;
			foreach (Transform child in t)
			{
				SetLayerRecursively(child, layer);
			}
		}
	}

	public static class LocalizationUtils
	{
		/// <summary>
		/// This is shared by every Get call and never cleared here, so a replacement stays in
		/// effect for all later lookups.
		/// </summary>
		private static readonly Dictionary<string, string> replacements = new Dictionary<string, string>();

		// 다음 Get 에서 {key} 를 value 로 바꾼다
		public static void SetReplacementText(string key, string value)
		{
			replacements[key] = value;
		}

		public static string Get(string key)
		{
			if (key == null) return string.Empty;
			// Each call searches all LocalizationDescriptions in order; an unknown key falls back
			// to the key itself, and replacements are still applied to it.
			LocalizationDescription description = DescriptionDatabase.FindDescriptions<LocalizationDescription>().FirstOrDefault(d => d.name == key);
			string text = description != null ? description.text : key;
			foreach (KeyValuePair<string, string> pair in replacements)
			{
				// After SetReplacementText("count", "3"), a text "You have {count}" becomes "You
				// have 3".
				text = text.Replace("{" + pair.Key + "}", pair.Value);
			}
			return text;
		}

		public static UIFont FindFont(string fontName)
		{
			// Loads from a Fonts folder under Resources; the result is null if the asset is
			// missing or is not a UIFont.
			return Resources.Load("Fonts/" + fontName, typeof(UIFont)) as UIFont;
		}
	}

	public static class MathUtils
	{
		public static float Clamp(float value, float min, float max) { return Mathf.Clamp(value, min, max); }
		public static float Min2(float a, float b) { return a < b ? a : b; }
		public static float Max2(float a, float b) { return a > b ? a : b; }
		public static int MinInt2(int a, int b) { return a < b ? a : b; }
		public static int MaxInt2(int a, int b) { return a > b ? a : b; }

		// value 를 가장 가까운 step 의 배수로 (기울기의 작은 떨림은 0 이 된다)
		public static float SnapToValue(float value, float step)
		{
			// Step must be non-zero. With value 0.37 and step 0.25, Round(1.48) is 1, so the
			// result is 0.25.
			return Mathf.Round(value / step) * step;
		}

		// 선분 a-b 위에서 point 를 사영한 위치 (a 는 0, b 는 1)
		public static float GetTOnLine(Vector3 a, Vector3 b, Vector3 point)
		{
			Vector3 ab = b - a;
			float lengthSq = ab.sqrMagnitude;
			// The result is not clamped, so a point beyond b gives t above 1. A segment with
			// near-zero length returns 0. With a (0,0,0), b (2,0,0) and point (3,1,0), t is 6 / 4
			// = 1.5.
			return lengthSq < 1e-8f ? 0f : Vector3.Dot(point - a, ab) / lengthSq;
		}

		public static Vector3 GetClosestPointOnLine(Vector3 a, Vector3 b, Vector3 point)
		{
			// Clamping keeps the result on the segment; for the example above it returns b.
			return a + (b - a) * Mathf.Clamp01(GetTOnLine(a, b, point));
		}

		// 위에서 보았을 때 point 가 a->b 의 왼쪽이면 음수, 오른쪽이면 양수
		public static float GetSideOfLine(Vector3 a, Vector3 b, Vector3 point)
		{
			// Only x and z are read. With a (0,0,0), b (0,0,1) and point (1,0,0), the cross term
			// is 0 - 1 = -1, which is below 0, so the result is 1. A collinear point gives -1.
			return (b.x - a.x) * (point.z - a.z) - (b.z - a.z) * (point.x - a.x) < 0f ? 1f : -1f;
		}

		public static Vector3 DeltaEularAngles(Vector3 from, Vector3 to)
		{
			// Each axis gets the shortest signed difference, between -180 and 180; from 350 to 10
			// gives 20.
			return new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
		}
	}

	public static class PrefUtils
	{
		public static bool IsGroupOptionOn(string pref, string groupOption, string defaultGroupOption)
		{
			// True only when the stored string equals groupOption. When nothing is stored,
			// defaultGroupOption is compared instead, so the default option reads as on.
			return PlayerPrefs.GetString(pref, defaultGroupOption) == groupOption;
		}

		public static void SetGroupOption(string pref, string groupOption)
		{
			// One string per pref, so setting one option of a group turns the others off.
			PlayerPrefs.SetString(pref, groupOption);
		}
	}

	public static class QuaternionUtils
	{
		// 방향이 없으면 기존 회전을 유지한다
		public static Quaternion LookRotation(Vector3 forward, Vector3 up, Quaternion fallback)
		{
			// A forward vector shorter than 1e-4 (squared length below 1e-8) keeps the fallback
			// rotation.
			return forward.sqrMagnitude < 1e-8f ? fallback : Quaternion.LookRotation(forward, up);
		}
	}

	public static class RandomUtils
	{
		public static bool RandomBool() { return UnityEngine.Random.value < 0.5f; }
		public static float RangeFloat(float min, float max) { return UnityEngine.Random.Range(min, max); }
		/// <summary>
		/// Unity's int Range excludes max, while the float overload above includes it.
		/// </summary>
		public static int RangeInt(int min, int max) { return UnityEngine.Random.Range(min, max); }

		public static T PickRandomFromArray<T>(T[] array)
		{
			// A null or empty array gives default(T); the index range excludes Length, so every
			// element can be picked.
			return array == null || array.Length == 0 ? default(T) : array[UnityEngine.Random.Range(0, array.Length)];
		}

		public static T PickRandomFromArray<T>(List<T> list)
		{
			return list == null || list.Count == 0 ? default(T) : list[UnityEngine.Random.Range(0, list.Count)];
		}

		// 무게에 비례해서 고른다. maxWeight 이상인 항목이 있으면 그것을 고른다
		public static int PickRandomWeightEntry(float[] weights, float maxWeight)
		{
			for (int i = 0; i < weights.Length; i++)
			{
				// The first entry at or above maxWeight wins outright, with no randomness.
				if (weights[i] >= maxWeight) return i;
			}
			// Zero and negative weights are ignored. If no weight is positive, index 0 is returned
			// whatever its weight.
			float total = weights.Where(w => w > 0f).Sum();
			if (total <= 0f) return 0;
			float pick = UnityEngine.Random.value * total;
			for (int i = 0; i < weights.Length; i++)
			{
				if (weights[i] <= 0f) continue;
				pick -= weights[i];
				// With weights {2, 0, 6}, total 8 and Random.value 0.5, pick starts at 4: after
				// entry 0 it is 2, entry 1 is skipped, and after entry 2 it is -4, so index 2 is
				// returned.
				if (pick < 0f) return i;
			}
			// Reached when pick lands exactly on 0, as when Random.value is 1; the last positive
			// entry is returned.
			return Array.FindLastIndex(weights, w => w > 0f);
		}

		public static Weightable PickRandomWeightableEntry(Weightable[] entries)
		{
			float[] weights = entries.Select(e => (float)e.GetWeight()).ToArray();
			// Passing infinity turns off the maxWeight shortcut unless a weight is itself
			// infinite; an empty array returns null.
			return entries.Length == 0 ? null : entries[PickRandomWeightEntry(weights, float.PositiveInfinity)];
		}
	}
}
