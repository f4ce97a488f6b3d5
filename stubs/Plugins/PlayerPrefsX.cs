// Stand-in for PlayerPrefsX (the community script): string arrays kept over PlayerPrefs.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetStringArray(string key, string[] value)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value ?? new string[0]));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		string s = PlayerPrefs.GetString(key, string.Empty);
		return string.IsNullOrEmpty(s) ? new string[0] : JsonSerializer.Deserialize<string[]>(s);
	}
}
