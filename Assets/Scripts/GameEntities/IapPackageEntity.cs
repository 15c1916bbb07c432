/*
 * One purchasable currency pack: store ID, total, bonus percent, base and sale amounts; the
 * constructor sets nothing.
 */
using UnityEngine;

	namespace Assets.Scripts.GameEntities
	{
		public class IapPackageEntity
		{
            public string ItemStoreID;
			public int CurrencyTotal;
			public int CurrencyBonusPercent;
            
			public int CurrencyBase;
            public int CurrencySale;
			
			public IapPackageEntity()
			{
				
			}
		}

}
