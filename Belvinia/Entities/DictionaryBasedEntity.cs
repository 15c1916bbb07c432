using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Belvinia.Entities
{
	/// <summary>
	/// Base of every entity: the typed properties are views over one dictionary, the server's
	/// record, so fields without a property survive a round trip.
	/// </summary>
	[Serializable]
	public abstract class DictionaryBasedEntity
	{
		protected Dictionary<string, object> dataRepresentation = new Dictionary<string, object>();

		/// <summary>
		/// The very dictionary given is kept, so wrappers share their parent's sub-dictionary.
		/// </summary>
		[JsonIgnore]
		public Dictionary<string, object> Data
		{
			get
			{
				return dataRepresentation;
			}
			set
			{
				dataRepresentation = value ?? new Dictionary<string, object>();
			}
		}

		/// <summary>
		/// Returns default(T) for a missing key and converts parsed JSON values to T.
		/// </summary>
		protected T getValueOrDefault<T>(string key)
		{
			object value;
			if (!dataRepresentation.TryGetValue(key, out value) || value == null)
			{
				return default(T);
			}
			return (T)convertValue(value, typeof(T));
		}

		protected void setValue(string key, object value)
		{
			dataRepresentation[key] = value;
		}

		protected Dictionary<string, object> getAsDict(string key)
		{
			object value;
			dataRepresentation.TryGetValue(key, out value);
			return value as Dictionary<string, object>;
		}

		/// <summary>
		/// Null when the key is missing; dictionaries become T entities sharing them.
		/// </summary>
		protected List<T> convertToList<T>(string key, Func<object, T> converter = null)
		{
			object value;
			if (!dataRepresentation.TryGetValue(key, out value) || value == null)
			{
				return null;
			}
			if (value is List<T>)
			{
				return (List<T>)value;
			}

			List<T> result = new List<T>();
			foreach (object element in (IEnumerable)value)
			{
				result.Add(converter != null ? converter(element) : (T)convertValue(element, typeof(T)));
			}
			return result;
		}

		protected static void AddValueToDictionary(string key, object value, bool skipNulls, ref Dictionary<string, object> dict)
		{
			if (value == null && skipNulls)
			{
				return;
			}
			dict[key] = value;
		}

		/// <summary>
		/// The record's own entries; subclasses build theirs from their typed fields.
		/// </summary>
		public virtual Dictionary<string, object> ToDictionary(bool skipNulls = false)
		{
			var res = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> pair in dataRepresentation)
			{
				AddValueToDictionary(pair.Key, pair.Value, skipNulls, ref res);
			}
			return res;
		}

		public string ToJSONSkipNulls()
		{
			return JSONConverter.ToJSON(ToDictionary(true));
		}

		static object convertValue(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}

			Type target = Nullable.GetUnderlyingType(type) ?? type;
			Dictionary<string, object> dict = value as Dictionary<string, object>;
			if (dict != null && typeof(DictionaryBasedEntity).IsAssignableFrom(target))
			{
				DictionaryBasedEntity entity = (DictionaryBasedEntity)Activator.CreateInstance(target);
				entity.Data = dict;
				return entity;
			}
			if (target.IsArray)
			{
				IList list = (IList)value;
				Array array = Array.CreateInstance(target.GetElementType(), list.Count);
				for (int i = 0; i < list.Count; i++)
				{
					array.SetValue(convertValue(list[i], target.GetElementType()), i);
				}
				return array;
			}
			if (dict != null && typeof(IDictionary).IsAssignableFrom(target))
			{
				IDictionary result = (IDictionary)Activator.CreateInstance(target);
				Type valueType = target.IsGenericType ? target.GetGenericArguments()[1] : typeof(object);
				foreach (KeyValuePair<string, object> pair in dict)
				{
					result[pair.Key] = convertValue(pair.Value, valueType);
				}
				return result;
			}
			if (target == typeof(DateTime))
			{
				return DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
			}
			if (target.IsEnum)
			{
				return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
			}
			return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
		}
	}
}
