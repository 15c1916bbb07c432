/*
 * Each time the object is enabled it picks a random hint entry from the config, reads its "text"
 * key and shows the localized string in the sibling Text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintText : MonoBehaviour
{
	private Text textComponent;

	private void Awake()
	{
		this.textComponent = base.GetComponent<Text>();
	}

	private void OnEnable()
	{
		List<Dictionary<string, string>> hintProperties = Singleton<UserDataManager>.Instance.config.hintsConfig.hintProperties;
		string value = string.Empty;
		// The integer overload of Random.Range excludes the upper bound, so the index falls in 0
		// to Count - 1.
		int index = UnityEngine.Random.Range(0, hintProperties.Count);
		hintProperties[index].TryGetValue("text", out value);
		if (!string.IsNullOrEmpty(value))
		{
			this.textComponent.text = Localization.Localize(value, new object[0]);
		}
	}
}
