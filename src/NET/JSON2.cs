/*
 * Decodes JSON text: an object as esHashtable, an array as ArrayList, a number as double, and
 * strings, bools and null as themselves. Malformed text gives null.
 */
using System.Collections;
using System.Text.Json;

namespace dorneRen.NET
{
public class JSON2
{
	public static object JsonDecode(string json)
	{
		try
		{
			using(JsonDocument document = JsonDocument.Parse(json)) return decode(document.RootElement);
		}
		catch(JsonException) { return null; }
	}

	private static object decode(JsonElement element)
	{
		switch(element.ValueKind)
		{
			case JsonValueKind.Object:
				esHashtable table = new esHashtable();
				foreach(JsonProperty property in element.EnumerateObject()) table[property.Name] = decode(property.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach(JsonElement each in element.EnumerateArray()) list.Add(decode(each));
				return list;
			case JsonValueKind.Number: return element.GetDouble();
			case JsonValueKind.String: return element.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
		}
		return null;
	}
}
}
