// Stand-in for fastJSONModBelvinia (the fastJSON build the SDK ships with, not served by any
// registry): the members the SDK calls, handing the text work on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace fastJSONModBelvinia
{
	public delegate string Serialize(object data);

	public delegate object Deserialize(string data);

	public sealed class JSONParameters
	{
		public bool UseExtensions = true;
		public bool SerializeNullValues = true;
		public List<Type> IgnoreAttributes = new List<Type>();
	}

	public static class JSON
	{
		static readonly Dictionary<Type, Serialize> serializers = new Dictionary<Type, Serialize>();

		public static void RegisterCustomType(Type type, Serialize serializer, Deserialize deserializer)
		{
			// Only the serializer is kept and the deserializer argument is dropped, unlike
			// fastJSON, which keeps it to turn the string back into the registered type when
			// reading.
			serializers[type] = serializer;
		}

		/// <summary>
		/// Dictionaries, lists, primitives, registered custom types and other objects by their
		/// public properties and fields, skipping members marked with an ignored attribute.
		/// </summary>
		public static string ToJSON(object obj, JSONParameters param)
		{
			// param.UseExtensions is never read, so no $type or $types metadata is written, which
			// fastJSON adds to objects when that flag is set.
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					Write(writer, obj, param);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void Write(Utf8JsonWriter writer, object value, JSONParameters param)
		{
			Serialize serializer;
			if (value == null)
			{
				writer.WriteNullValue();
			}
			else if (serializers.TryGetValue(value.GetType(), out serializer))
			{
				writer.WriteStringValue(serializer(value));
			}
			else if (value is string || value is char || value is Enum || value is Guid)
			{
				writer.WriteStringValue(value.ToString());
			}
			else if (value is bool)
			{
				writer.WriteBooleanValue((bool)value);
			}
			else if (value is double || value is float || value is decimal)
			{
				writer.WriteNumberValue(Convert.ToDouble(value));
			}
			else if (value.GetType().IsPrimitive)
			{
				writer.WriteRawValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
			}
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					if (entry.Value != null || param.SerializeNullValues)
					{
						writer.WritePropertyName(entry.Key.ToString());
						Write(writer, entry.Value, param);
					}
				}
				writer.WriteEndObject();
			}
			else if (value is IEnumerable)
			{
				writer.WriteStartArray();
				foreach (object element in (IEnumerable)value)
				{
					Write(writer, element, param);
				}
				writer.WriteEndArray();
			}
			else
			{
				writer.WriteStartObject();
				foreach (MemberInfo member in value.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
				{
					PropertyInfo property = member as PropertyInfo;
					FieldInfo field = member as FieldInfo;
					if ((property == null || !property.CanRead || property.GetIndexParameters().Length > 0) && field == null)
					{
						continue;
					}
					if (param.IgnoreAttributes != null && param.IgnoreAttributes.Exists(a => member.IsDefined(a, true)))
					{
						continue;
					}
					object memberValue = property != null ? property.GetValue(value) : field.GetValue(value);
					if (memberValue != null || param.SerializeNullValues)
					{
						writer.WritePropertyName(member.Name);
						Write(writer, memberValue, param);
					}
				}
				writer.WriteEndObject();
			}
		}
	}

	/// <summary>
	/// Gives objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, and string,
	/// long, double, bool or null; invalid JSON throws.
	/// </summary>
	public class JsonParser
	{
		readonly string json;

		public JsonParser(string json)
		{
			this.json = json;
		}

		public object Decode()
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return Convert(document.RootElement);
			}
		}

		static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dict[property.Name] = Convert(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(Convert(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long number;
				return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
