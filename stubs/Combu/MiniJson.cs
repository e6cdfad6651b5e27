// Stand-in for Combu's MiniJsonExtensions: JSON text into Hashtable (objects) and ArrayList (arrays), through System.Text.Json.
using System.Collections;
using System.Text.Json;

namespace Combu
{
	public static class MiniJsonExtensions
	{
		/// <summary>The JSON object as a Hashtable; null when the text is not a JSON object.</summary>
		public static Hashtable hashtableFromJson(this string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json)) return Value(doc.RootElement) as Hashtable;
			}
			catch (JsonException) { return null; }
		}

		static object Value(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var h = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Value(p.Value);
					return h;
				case JsonValueKind.Array:
					var a = new ArrayList();
					foreach (JsonElement i in e.EnumerateArray()) a.Add(Value(i));
					return a;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
