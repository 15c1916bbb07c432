/*
 * Exposes an incremental reward setup as typed properties over the entity's key-value data: an
 * item collection, a float multiplier and an integer max_multiplier.
 */
using System.Collections.Generic;
using System;
using Belvinia.Entities;

namespace Belvinia.Entities
{
	[Serializable]
	public class IncrementalRewardConfiguration : DictionaryBasedEntity
	{
		Inventory.ItemsCollection itemsInstance;
		public Inventory.ItemsCollection items
		{
			get 
			{
				if(itemsInstance == null)
				{
					// This goes through the setter, so the parsed collection is cached and also
					// written back under "items". The dictionary is passed to FromDict even when
					// it is absent.
					items = Inventory.ItemsCollection.FromDict(getAsDict("items"));
				}
				return itemsInstance; 
			}
		    set
			{
				itemsInstance = value;
				setValue("items", value);
			}
		}
		public float multiplier
		{
		    get 
			{ 
				return getValueOrDefault<float>("multiplier"); 
			}
		    set
			{
				setValue("multiplier", value);
			}
		}
		public int max_multiplier
		{
		    get 
			{ 
				return getValueOrDefault<int>("max_multiplier"); 
			}
		    set
			{
				setValue("max_multiplier", value);
			}
		}

		public IncrementalRewardConfiguration()
		{
		}
	}

}
