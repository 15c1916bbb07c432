using System.Collections.Generic;

/// <summary>
/// The items config (Resources/Configs/items).
/// </summary>
public class ItemsDataConfig
{
	public List<BowlingData.ItemData> items;

	public BowlingData.ItemData GetItemData(string itemId)
	{
		return items.Find(item => item.id == itemId);
	}
}
