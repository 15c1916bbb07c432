/*
 * Copies an object's public instance fields to and from string-keyed dictionaries by reflection,
 * leaving out fields of Unity object types. FromDictionary converts each raw entry to its field's
 * type through ToField. ToDictionary stores each field after ToEntry reduces it to plain values,
 * lists and dictionaries. Both converters recurse through nested collections and objects, and
 * DictionaryBasedEntity values pass through their own dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Belvinia.Entities;

/// <summary>
/// Fills an object's public fields from a profile's properties and writes them back: numbers are
/// converted, lists, dictionaries and nested objects are filled alike, and Unity objects (such as
/// a picture) are left out.
/// </summary>
public static class BelviniaSerializer
{
	/// <summary>
	/// Fields without an entry keep their value.
	/// </summary>
	public static void FromDictionary(object target, Dictionary<string, object> source)
	{
		// A null source leaves every field as it is.
		if (source == null)
		{
			return;
		}
		foreach (FieldInfo field in Fields(target.GetType()))
		{
			object value;
			if (source.TryGetValue(field.Name, out value))
			{
				field.SetValue(target, ToField(value, field.FieldType));
			}
		}
	}

	/// <summary>
	/// Writes the fields into target (a new dictionary when null) and returns it.
	/// </summary>
	public static Dictionary<string, object> ToDictionary(object source, Dictionary<string, object> target)
	{
		// Entries of target that match no field stay in it; entries that match a field are
		// overwritten.
		Dictionary<string, object> result = target ?? new Dictionary<string, object>();
		foreach (FieldInfo field in Fields(source.GetType()))
		{
			result[field.Name] = ToEntry(field.GetValue(source));
		}
		return result;
	}

	private static IEnumerable<FieldInfo> Fields(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
			{
				yield return field;
			}
		}
	}

	private static object ToEntry(object value)
	{
		// IConvertible covers strings, numbers, bools and enums, which are stored unchanged.
		if (value == null || value is IConvertible)
		{
			return value;
		}
		if (value is DictionaryBasedEntity)
		{
			return ((DictionaryBasedEntity)value).ToDictionary();
		}
		if (value is IDictionary)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				// Keys are turned into text, so an int-keyed dictionary comes back keyed by
				// strings.
				dictionary[entry.Key.ToString()] = ToEntry(entry.Value);
			}
			return dictionary;
		}
		if (value is IList)
		{
			List<object> list = new List<object>();
			foreach (object element in (IList)value)
			{
				list.Add(ToEntry(element));
			}
			return list;
		}
		// Any other object becomes a nested dictionary of its own public fields.
		return ToDictionary(value, null);
	}

	private static object ToField(object value, Type type)
	{
		// A nullable field converts to its underlying type, so an int? field takes the int path.
		Type target = Nullable.GetUnderlyingType(type) ?? type;
		// A value that already has the field's type, such as a string for a string field, is used
		// as is.
		if (value == null || target.IsInstanceOfType(value))
		{
			return value;
		}
		if (typeof(DictionaryBasedEntity).IsAssignableFrom(target))
		{
			DictionaryBasedEntity entity = (DictionaryBasedEntity)Activator.CreateInstance(target);
			entity.Data = (Dictionary<string, object>)value;
			return entity;
		}
		if (typeof(IDictionary).IsAssignableFrom(target))
		{
			IDictionary dictionary = (IDictionary)Activator.CreateInstance(target);
			foreach (KeyValuePair<string, object> entry in (Dictionary<string, object>)value)
			{
				// Each value converts to the second generic argument of the dictionary type.
				dictionary[entry.Key] = ToField(entry.Value, target.GetInterface("IDictionary`2").GetGenericArguments()[1]);
			}
			return dictionary;
		}
		if (target.IsArray)
		{
			// An array is first built as a List of its element type and then copied: [1, 2] for an
			// int[] field becomes a List<int> and then an int[2].
			IList elements = (IList)ToField(value, typeof(List<>).MakeGenericType(target.GetElementType()));
			Array array = Array.CreateInstance(target.GetElementType(), elements.Count);
			elements.CopyTo(array, 0);
			return array;
		}
		if (typeof(IList).IsAssignableFrom(target))
		{
			IList list = (IList)Activator.CreateInstance(target);
			foreach (object element in (IList)value)
			{
				// Each element converts to the list's first generic argument.
				list.Add(ToField(element, target.GetGenericArguments()[0]));
			}
			return list;
		}
		if (value is Dictionary<string, object>)
		{
			// The field's type needs a parameterless constructor for Activator.
			object nested = Activator.CreateInstance(target);
			FromDictionary(nested, (Dictionary<string, object>)value);
			return nested;
		}
		if (target.IsEnum)
		{
			// Text is parsed as an enum name; a number is taken as the enum's value.
			return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
		}
		// Remaining values convert with the invariant culture; a double 2.0 for an int field
		// becomes 2.
		return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
	}
}
