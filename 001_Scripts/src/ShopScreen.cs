using UnityEngine;

/// <summary>
/// The shop: the item entries (ShopItemInfoUI) and packages placed under it.
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public void UpdateAll()
	{
		foreach (ShopItemInfoUI item in GetComponentsInChildren<ShopItemInfoUI>())
		{
			item.UpdateData();
		}
	}

	public void LoadSlots()
	{
		Singleton<SceneManagerController>.Instance.LoadSceneAndSavePrevious(GlobalConst.sSlots);
	}
}
