// Stand-in for HUDText (the floating-text add-on for NGUI): shows nothing and keeps the last entries.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public readonly List<string> entries = new List<string>();
	public void Add(object obj, Color c, float stayDuration)
	{
		entries.Add(obj == null ? string.Empty : obj.ToString());
		if (entries.Count > 10) entries.RemoveAt(0);
	}
}
