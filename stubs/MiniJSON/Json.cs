// Stand-in for MiniJSON (and Prime31's MiniJsonExtensions): real parsing handed on to System.Text.Json, giving
// Dictionary<string, object>, List<object>, long, double, bool, string and null (Hashtable/ArrayList for the extension).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement, false);
			}
			catch (JsonException) { return null; }
		}

		/// <summary>
		/// An object that is not a dictionary, list, string, number or bool is written here as a
		/// JSON object of its public properties, where MiniJSON writes its ToString() as a JSON
		/// string.
		/// </summary>
		public static string Serialize(object obj) { return JsonSerializer.Serialize(obj); }

		internal static object Convert(JsonElement e, bool legacy)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					if (legacy)
					{
						Hashtable h = new Hashtable();
						foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Convert(p.Value, true);
						return h;
					}
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Convert(p.Value, false);
					return d;
				case JsonValueKind.Array:
					if (legacy) return new ArrayList(e.EnumerateArray().Select(x => Convert(x, true)).ToList());
					return e.EnumerateArray().Select(x => Convert(x, false)).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}

public static class MiniJsonExtensions
{
	public static Hashtable hashtableFromJson(this string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return MiniJSON.Json.Convert(doc.RootElement, true) as Hashtable;
		}
		catch (JsonException) { return null; }
	}
}
