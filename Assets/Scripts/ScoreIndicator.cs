/*
 * Localizes the given key into the label, then shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreIndicator : MonoBehaviour
{
	public Text text;
	public Hideable hideable;

	public void Show(string score)
	{
		text.text = Localization.Localize(score);
		hideable.Show();
	}
}
