/*
 * Holds one reward entry, a day number and an item collection, on top of the key-value data of
 * DictionaryBasedEntity. ToDictionary writes both fields back out.
 */
using System.Collections.Generic;
using System;

using Belvinia.Entities;

namespace Belvinia.Entities
{
	[Serializable]
	public class ExactReward : DictionaryBasedEntity
	{
		Inventory.ItemsCollection itemsInstance;
		public uint day
		{
		    get 
			{ 
				return getValueOrDefault<uint>("day"); 
			}
		    set
			{
				setValue("day", value);
			}
		}
		public Inventory.ItemsCollection items
		{
		    get 
			{ 
				// The "items" dictionary is parsed into an ItemsCollection once and cached. If the
				// entry is already a collection, as the setter stores it, that collection is used
				// as is. If neither applies, the result stays null and the lookup is retried on
				// the next read.
				if(itemsInstance == null)
				{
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
				itemsInstance = value;
				setValue("items", value);
			}
		}

		public ExactReward()
		{
		}

		public override Dictionary<string, object> ToDictionary(bool skipNulls)
		{
			var dict = new Dictionary<string, object>();
			AddValueToDictionary("day", day, skipNulls, ref dict);
			AddValueToDictionary("items", items, skipNulls, ref dict);
			return dict;
		}
	}

}
