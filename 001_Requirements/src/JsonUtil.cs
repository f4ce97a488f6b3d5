/*
 * Parses and builds server JSON. Parsing goes through MiniJSON and returns a string-keyed
 * dictionary, or null when the top level is not an object. Serializing uses System.Text.Json. The
 * getters read one key and fall back to a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
///  서버 JSON 도우미: 객체는 Dictionary<string, object>, 배열은 List<object>, 정수는 long (MiniJSON 과 같은 모양)
/// </summary>
public static class JsonUtil
{
	public static Dictionary<string, object> JsonDeserialize(string json)
	{
		return MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
	}

	public static string JsonSerialize(object obj)
	{
		return JsonSerializer.Serialize(obj);
	}

	public static object GetSafeObjectValue(Dictionary<string, object> dict, string key)
	{
		object value;
		if (dict == null || !dict.TryGetValue(key, out value))
		{
			return null;
		}
		return value;
	}

	/// <summary>
	/// A missing key or an unparseable string gives 0. Other values, such as the long that parsing
	/// produces, are converted, so a number outside the int range throws.
	/// </summary>
	public static int GetIntValue(Dictionary<string, object> dict, string key)
	{
		object value = GetSafeObjectValue(dict, key);
		if (value == null)
		{
			return 0;
		}
		if (value is string)
		{
			int parsed;
			return int.TryParse((string)value, out parsed) ? parsed : 0;
		}
		return Convert.ToInt32(value);
	}

	public static string GetStringValue(Dictionary<string, object> dict, string key)
	{
		object value = GetSafeObjectValue(dict, key);
		return value == null ? string.Empty : value.ToString();
	}

	/// <summary>
	/// Returns null both when the key is missing and when its value is not a list.
	/// </summary>
	public static List<object> GetListValue(Dictionary<string, object> dict, string key)
	{
		return GetSafeObjectValue(dict, key) as List<object>;
	}
}
