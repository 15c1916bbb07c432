/*
 * One currency ID with its quantity.
 */
using UnityEngine;


namespace Assets.Scripts.GameEntities
{
	public class MoneyEntity
	{
		public int CurrencyID;
		public int Quantity;
	}
}
