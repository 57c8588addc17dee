// A plain stand-in for the small JSON library the scripts use (RMiniJSON.Json), written for this project.
// Parsing and writing are done by System.Text.Json; values are Dictionary<string,object>, List<object>,
// string, bool, long (integers), double (other numbers) and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace RMiniJSON
{
	public static class Json
	{
		// Returns null for null or invalid text.
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Read(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dict[p.Name] = Read(p.Value);
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Read(item));
				return list;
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

		public static string Serialize(object obj)
		{
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		// A multi-dimensional array is written as one flat list in row-major order (the order foreach gives);
		// any other value is written as its ToString(), except solvilor.MInt, which is written as its number.
		static void Write(Utf8JsonWriter w, object v)
		{
			if (v == null) w.WriteNullValue();
			else if (v is string) w.WriteStringValue((string)v);
			else if (v is bool) w.WriteBooleanValue((bool)v);
			else if (v is solvilor.MInt) w.WriteNumberValue((int)(solvilor.MInt)v);
			else if (v is ulong) w.WriteNumberValue((ulong)v);
			else if (v is float) w.WriteNumberValue((float)v);
			else if (v is double || v is decimal) w.WriteNumberValue(Convert.ToDouble(v));
			else if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long)
				w.WriteNumberValue(Convert.ToInt64(v));
			else if (v is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)v)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
			}
			else if (v is IList)
			{
				w.WriteStartArray();
				foreach (object item in (IList)v)
					Write(w, item);
				w.WriteEndArray();
			}
			else w.WriteStringValue(v.ToString());
		}
	}
}
