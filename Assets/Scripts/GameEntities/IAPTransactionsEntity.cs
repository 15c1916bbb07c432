/*
 * Summary of a player's in-app purchases: count, lowest, average and highest transaction, and
 * total spent, with the currency as text.
 */
using UnityEngine;
using Assets.Scripts.GameFramework;

namespace Assets.Scripts.GameEntities{
	public class IAPTransactionsEntity  {
		
		public int NumberOfTransactions;
		public float LowestTransaction;
		public float AverageTransaction;
		public float HighestTransaction;
		public float TotalSpentAmount;
		public string Currency;
		
	}
}
