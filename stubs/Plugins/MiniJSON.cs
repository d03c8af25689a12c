// Stand-in for the MiniJSON helper: encodes and decodes through System.Text.Json (objects as Hashtable, arrays as ArrayList, numbers as double).
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
	public static string jsonEncode(object json)
	{
		return JsonSerializer.Serialize(json);
	}

	// Returns null when the text is not JSON.
	public static object jsonDecode(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return toObject(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object toObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
					table[p.Name] = toObject(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(toObject(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
