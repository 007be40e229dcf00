// Stands in for the MiniJSON script (MiniJSON.Json): a replacement that hands parsing and writing on to LitJson.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

namespace MiniJSON
{
	/// <summary>
	/// JSON to plain objects and back: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;,
	/// whole numbers long, other numbers double, plus string, bool and null.
	/// </summary>
	public static class Json
	{
		/// <summary>The value of the JSON text, or null when the text is null or not JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			JsonData data;
			try {
				data = JsonMapper.ToObject(json);
			} catch (JsonException) {
				return null;
			}
			return ToPlain(data);
		}

		static object ToPlain(JsonData data)
		{
			if (data == null) return null;
			switch (data.GetJsonType()) {
				case JsonType.Object: {
					var dict = new Dictionary<string, object>();
					foreach (string key in data.Keys) {
						dict[key] = ToPlain(data[key]);
					}
					return dict;
				}
				case JsonType.Array: {
					var list = new List<object>(data.Count);
					for (int i = 0; i < data.Count; i++) {
						list.Add(ToPlain(data[i]));
					}
					return list;
				}
				case JsonType.String:
					return (string)data;
				case JsonType.Int:
					return (long)(int)data;
				case JsonType.Long:
					return (long)data;
				case JsonType.Double:
					return (double)data;
				case JsonType.Boolean:
					return (bool)data;
				default:
					return null;
			}
		}

		/// <summary>JSON text for a dictionary, list, string, number, bool or null; other objects are written as their ToString().</summary>
		public static string Serialize(object obj)
		{
			var writer = new JsonWriter();
			Write(writer, obj);
			return writer.ToString();
		}

		static void Write(JsonWriter writer, object value)
		{
			if (value == null) {
				writer.Write((string)null);
			} else if (value is string s) {
				writer.Write(s);
			} else if (value is bool b) {
				writer.Write(b);
			} else if (value is IDictionary dict) {
				writer.WriteObjectStart();
				foreach (DictionaryEntry entry in dict) {
					writer.WritePropertyName(entry.Key.ToString());
					Write(writer, entry.Value);
				}
				writer.WriteObjectEnd();
			} else if (value is IList list) {
				writer.WriteArrayStart();
				foreach (object item in list) {
					Write(writer, item);
				}
				writer.WriteArrayEnd();
			} else if (value is char c) {
				writer.Write(c.ToString());
			} else if (value is float || value is double || value is decimal) {
				double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				if (Math.Floor(d) == d && Math.Abs(d) < 9007199254740992.0) writer.Write((long)d);
				else writer.Write(d);
			} else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long) {
				writer.Write(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			} else if (value is ulong ul) {
				writer.Write(ul);
			} else {
				writer.Write(value.ToString());
			}
		}
	}
}
