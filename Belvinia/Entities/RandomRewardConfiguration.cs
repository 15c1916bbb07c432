/*
 * Holds one random reward option in the entity's key-value data: an item collection, a text label
 * and an unsigned chance value.
 */
using System.Collections.Generic;
using System;

using Belvinia.Entities;

namespace Belvinia.Entities
{
	[Serializable]
	public class RandomRewardConfiguration : DictionaryBasedEntity
	{
		Inventory.ItemsCollection itemsInstance;

		public Inventory.ItemsCollection items
		{
			get 
			{
				if(itemsInstance == null)
				{
					// A stored dictionary is parsed into a collection, and an ItemsCollection
					// already stored under "items" is reused. Otherwise null is returned and the
					// lookup repeats on the next read.
					Dictionary<string, object> rewardsDict = getAsDict("items");

					if(rewardsDict != null)
					{
						itemsInstance = Inventory.ItemsCollection.FromDict(rewardsDict);
					}
					else
					{
						object itemsValue;
						if(Data.TryGetValue("items", out itemsValue))
						{
							itemsInstance = itemsValue as Inventory.ItemsCollection;
						}
					}

				}
				return itemsInstance; 
			}
		    set
			{
				// A null assignment is logged with the current stack trace through Unity's debug
				// log, and the null is then still stored.
				if(value == null)
				{
					System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
					UnityEngine.Debug.Log("nulll "+stackTrace.ToString());
				}
				itemsInstance = value;
				setValue("items", value);
			}
		}
		public string reward_label
		{
		    get 
			{ 
				return getValueOrDefault<string>("reward_label"); 
			}
		    set
			{
				setValue("reward_label", value);
			}
		}
		public uint chance
		{
		    get 
			{ 
				return getValueOrDefault<uint>("chance"); 
			}
		    set
			{
				setValue("chance", value);
			}
		}

		public RandomRewardConfiguration()
		{
		}
	}

}
