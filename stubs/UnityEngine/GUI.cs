// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI drawn from OnGUI. Nothing is drawn; what a frame
// shows is kept as text, a button pressed by its label answers true once, and a text field may be filled by its order.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUILayoutOption { }

	public static class GUI
	{
		static readonly List<string> s_Drawing = new List<string>();
		static readonly HashSet<string> s_Clicks = new HashSet<string>();
		static readonly Dictionary<int, string> s_Fills = new Dictionary<int, string>();
		static int s_Field;

		/// <summary>What the last frame showed: labels, buttons ("[label]") and text fields ("{text}").</summary>
		public static IList<string> shown { get; private set; } = new List<string>();
		/// <summary>Presses the button with this label the next time it is drawn; tells whether the last frame showed it.</summary>
		public static bool Click(string label) { s_Clicks.Add(label); return shown.Contains("[" + label + "]"); }
		/// <summary>Types text into the index-th text field (0 first) the next time it is drawn.</summary>
		public static void Fill(int index, string text) { s_Fills[index] = text; }

		internal static void BeginFrame() { s_Drawing.Clear(); s_Field = 0; }
		internal static void EndFrame() { if (s_Drawing.Count > 0 || shown.Count > 0) shown = new List<string>(s_Drawing); }

		public static Color backgroundColor { get; set; }
		public static Color color { get; set; }
		public static void Label(Rect position, string text) { s_Drawing.Add(text); }
		public static void Box(Rect position, string text) { if (!string.IsNullOrEmpty(text)) s_Drawing.Add(text); }
		public static bool Button(Rect position, string text) { return Press(text); }
		public static string TextField(Rect position, string text) { return TextField(position, text, int.MaxValue); }
		public static string TextField(Rect position, string text, int maxLength)
		{
			string filled;
			if (s_Fills.TryGetValue(s_Field, out filled)) { s_Fills.Remove(s_Field); text = filled.Length > maxLength ? filled.Substring(0, maxLength) : filled; }
			s_Field++;
			s_Drawing.Add("{" + text + "}");
			return text;
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }

		internal static bool Press(string text)
		{
			s_Drawing.Add("[" + text + "]");
			return s_Clicks.Remove(text);
		}
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}
}
