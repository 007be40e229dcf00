// Stand-in for the game's server: small helpers to read and change the JSON records it keeps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class Json
	{
		/// <summary>Writes non-ASCII text as it is (the client reads UTF-8).</summary>
		public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		public static long ToLong(JsonNode node)
		{
			if (node == null) return 0;
			JsonValueKind kind = node.GetValueKind();
			if (kind == JsonValueKind.Number)
			{
				// Values parsed from text convert freely; values set from code keep their own type.
				JsonValue value = node.AsValue();
				long whole;
				int small;
				double real;
				if (value.TryGetValue(out whole)) return whole;
				if (value.TryGetValue(out small)) return small;
				if (value.TryGetValue(out real)) return (long)real;
				double parsed;
				return double.TryParse(node.ToJsonString(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) ? (long)parsed : 0;
			}
			if (kind == JsonValueKind.String)
			{
				long parsed;
				return long.TryParse(node.GetValue<string>(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) ? parsed : 0;
			}
			if (kind == JsonValueKind.True) return 1;
			return 0;
		}

		public static int Int(JsonNode node, string key)
		{
			return (int)Long(node, key);
		}

		public static long Long(JsonNode node, string key)
		{
			JsonObject obj = node as JsonObject;
			return obj == null ? 0 : ToLong(obj[key]);
		}

		public static string Str(JsonNode node, string key)
		{
			JsonObject obj = node as JsonObject;
			JsonNode value = obj == null ? null : obj[key];
			if (value == null) return string.Empty;
			return value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
		}

		/// <summary>The array under key, made empty when missing.</summary>
		public static JsonArray Arr(JsonObject obj, string key)
		{
			JsonArray array = obj[key] as JsonArray;
			if (array == null)
			{
				array = new JsonArray();
				obj[key] = array;
			}
			return array;
		}

		/// <summary>The object under key, made empty when missing.</summary>
		public static JsonObject Obj(JsonObject obj, string key)
		{
			JsonObject child = obj[key] as JsonObject;
			if (child == null)
			{
				child = new JsonObject();
				obj[key] = child;
			}
			return child;
		}

		/// <summary>The first object of the array whose key has the value, or null.</summary>
		public static JsonObject Find(JsonArray array, string key, long value)
		{
			if (array == null) return null;
			foreach (JsonNode item in array)
			{
				if (item is JsonObject && Long(item, key) == value) return (JsonObject)item;
			}
			return null;
		}

		/// <summary>True when an item of the array reads as the number.</summary>
		public static bool Contains(JsonArray array, long value)
		{
			foreach (JsonNode item in array) if (ToLong(item) == value) return true;
			return false;
		}

		public static List<JsonObject> Objects(JsonArray array)
		{
			List<JsonObject> list = new List<JsonObject>();
			if (array == null) return list;
			foreach (JsonNode item in array)
			{
				if (item is JsonObject) list.Add((JsonObject)item);
			}
			return list;
		}


		/// <summary>A copy of the object with only the named fields (those it has).</summary>
		public static JsonObject Pick(JsonObject source, params string[] keys)
		{
			JsonObject copy = new JsonObject();
			foreach (string key in keys)
			{
				if (source.ContainsKey(key)) copy[key] = source[key] == null ? null : source[key].DeepClone();
			}
			return copy;
		}

		public static JsonArray Ints(IEnumerable<int> values)
		{
			JsonArray array = new JsonArray();
			foreach (int value in values) array.Add(value);
			return array;
		}

	}
}
