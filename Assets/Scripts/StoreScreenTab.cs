using UnityEngine;

/// <summary>
/// A tab of the IAP store: its selected look shows while it is the current tab.
/// </summary>
public class StoreScreenTab : MonoBehaviour
{
	public GameObject selected;

	public void SetTabState(bool active)
	{
		selected.SetActive(active);
	}
}
