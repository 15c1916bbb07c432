using System.Collections.Generic;
using Belvinia;
using UnityEngine;

/// <summary>
/// Looks up the strings of Resources/Localization/strings; a key without a string is returned as
/// it is.
/// </summary>
public static class Localization
{
	private static Dictionary<string, object> strings;

	public static string Localize(string key, params object[] args)
	{
		if (strings == null)
		{
			TextAsset asset = Resources.Load<TextAsset>("Localization/strings");
			strings = asset != null ? (Dictionary<string, object>)JSONConverter.ToObject(asset.text) : new Dictionary<string, object>();
		}

		object text;
		if (key == null || !strings.TryGetValue(key, out text))
		{
			return key;
		}
		return args != null && args.Length > 0 ? string.Format((string)text, args) : (string)text;
	}
}
