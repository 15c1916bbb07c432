/*
 * One buying option for an item: price, quantity, package ID, item ID, currency.
 */
using UnityEngine;

namespace Assets.Scripts.GameEntities
{
	public class ItemPackageEntity
	{
		public int Price;
		public int Quantity;
		public int PackageID;
		public string ItemID;
		public string Currency;

	}
}
