// Stand-in for WyrmTale's JSON class: an object of named values (string, number, bool, JSON,
// arrays/lists of those); "serialized" writes and parses JSON text through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace WyrmTale
{
	public class JSON
	{
		private OrderedDictionary<string, object> fields = new OrderedDictionary<string, object>();

		public object this[string key]
		{
			get { object value; return fields.TryGetValue(key, out value) ? value : null; }
			set { fields[key] = value; }
		}

		public string serialized
		{
			get
			{
				using (MemoryStream stream = new MemoryStream())
				{
					using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
						Write(writer, this);
					return Encoding.UTF8.GetString(stream.ToArray());
				}
			}
			set
			{
				fields.Clear();
				using (JsonDocument doc = JsonDocument.Parse(value))
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						fields[p.Name] = Read(p.Value);
			}
		}

		public int ToInt(string key)
		{
			object value = this[key];
			return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		public string ToString(string key)
		{
			object value = this[key];
			return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public bool ToBoolean(string key)
		{
			object value = this[key];
			return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		// Elements are converted to T (int, string) or taken as they are (JSON).
		public T[] ToArray<T>(string key)
		{
			List<T> list = new List<T>();
			IEnumerable items = this[key] as IEnumerable;
			if (items != null)
				foreach (object item in items)
					list.Add(item is T ? (T)item : (T)Convert.ChangeType(item, typeof(T), CultureInfo.InvariantCulture));
			return list.ToArray();
		}

		private static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSON json = new JSON();
					foreach (JsonProperty p in e.EnumerateObject())
						json.fields[p.Name] = Read(p.Value);
					return json;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Read(item));
					return list.ToArray();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					int i;
					long l;
					if (e.TryGetInt32(out i))
						return i;
					if (e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		private static void Write(Utf8JsonWriter writer, object value)
		{
			if (value == null)
				writer.WriteNullValue();
			else if (value is JSON)
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, object> field in ((JSON)value).fields)
				{
					writer.WritePropertyName(field.Key);
					Write(writer, field.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is string)
				writer.WriteStringValue((string)value);
			else if (value is bool)
				writer.WriteBooleanValue((bool)value);
			else if (value is IEnumerable)
			{
				writer.WriteStartArray();
				foreach (object item in (IEnumerable)value)
					Write(writer, item);
				writer.WriteEndArray();
			}
			else if (value is int || value is long)
				writer.WriteNumberValue(Convert.ToInt64(value));
			else
				writer.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
		}
	}
}
