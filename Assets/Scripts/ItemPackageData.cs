using System.Collections.Generic;
using Belvinia.Entities;

/// <summary>
/// A package of items sold in the shop for game currency. properties[i] shows addedValues[i].
/// </summary>
public class ItemPackageData
{
	public string packageName;
	public string type;
	public double discountMultiplier;
	public List<AddedValue> addedValues;
	public List<ItemProperty> properties;
	public List<Price> prices;
}
