using System.Collections.Generic;

/// <summary>
/// The items config (Resources/Configs/items).
/// </summary>
public class ItemsDataConfig
{
	public List<BowlingData.ItemData> items;
}
