using Belvinia.Entities;
using UnityEngine;

/// <summary>
/// The shop: on start, one item entry (ShopItemInfoUI) per item of the items config and one
/// package entry per item package of the server, placed under itemsContent.
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public Transform itemsContent;
	public GameObject itemPrefab;
	public GameObject packagePrefab;

	private void Start()
	{
		ItemsDataConfig itemsData = Singleton<UserDataManager>.Instance.config.itemsData;
		foreach (BowlingData.ItemData item in itemsData.items)
		{
			AddEntry(itemPrefab).GetComponent<ShopItemInfoUI>().InitData(item, this);
		}
		// A failed package query is logged; the items stay listed.
		Singleton<DataProviders>.Instance.belvinia.GetItemPackages(delegate (ItemPackage[] packages)
		{
			foreach (ItemPackage package in packages)
			{
				// packageName, type and discountMultiplier come from the package's properties.
				ItemPackageData data = new ItemPackageData { discountMultiplier = 1 };
				BelviniaSerializer.FromDictionary(data, package.properties);
				data.addedValues = package.AddedValues;
				data.prices = package.Prices;
				data.properties = data.addedValues.ConvertAll<ItemProperty>(added => itemsData.GetItemData(added.item_label).properties);
				AddEntry(packagePrefab).GetComponent<ShopItemPackageInfoUI>().InitData(data, this);
			}
		}, Debug.LogError);
	}

	private GameObject AddEntry(GameObject prefab)
	{
		GameObject entry = UnityEngine.Object.Instantiate<GameObject>(prefab);
		entry.transform.SetParent(itemsContent);
		entry.transform.localScale = Vector3.one;
		return entry;
	}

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
