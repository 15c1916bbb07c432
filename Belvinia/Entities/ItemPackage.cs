/*
 * Models a purchasable item package as a Resource whose "content" entry holds the contained items
 * and their prices. On first read, the content getter wraps the raw content dictionary in a nested
 * Content entity. Prices and AddedValues forward to that entity, so callers can treat the package
 * through ITradeable and IAddedValueContainer. ToDictionary appends the content to the fields
 * written by the base Resource.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
	[Serializable]
	public class ItemPackage : Resource, ITradeable, IAddedValueContainer
	{
		ItemPackage.Content contentInstance;
		public ItemPackage.Content content
		{
			get
			{
				if(contentInstance == null)
				{
					Dictionary<string,object> dict = getAsDict("content");
					// With no content dictionary, the getter returns null without caching, so a
					// later read checks the data again.
					if(dict == null)
						return null;
					contentInstance = new ItemPackage.Content();
					contentInstance.Data = getAsDict("content");
				}
				return contentInstance;
			}
			set
			{
				contentInstance = value;
				if(value == null)
				{
					setValue("content", null);
				}
				else
				{
					// Only the Content's Data dictionary is stored, so the "content" entry stays a
					// plain dictionary that the getter can wrap again.
					setValue("content", value.Data);
				}
			}
		}
		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "ItemPackage";
			}
		}
		[JsonIgnore]
		public List<Price> Prices
		{
			get
			{
				// Both forwarding properties give null when there is no content, rather than an
				// empty list.
				return content != null ? content.price : null;
			}
		}

		[JsonIgnore]
		public List<AddedValue> AddedValues
		{
			get
			{
				return content != null ? content.items : null;
			}
		}

		public ItemPackage()
		{
		}

		public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
		{
			var dict = base.ToDictionary(skipNulls);
			AddValueToDictionary("content", content, skipNulls, ref dict);
			return dict;
		}

		[Serializable]
		public class Content : DictionaryBasedEntity
		{
			List<AddedValue> itemsInstance;
			List<Price> prices;

			public List<AddedValue> items
			{
				get
				{
					if(itemsInstance == null)
					{
						// The converted list is cached in the field only; it is not written back
						// into the data until the setter runs.
						itemsInstance = convertToList<AddedValue>("items");
					}
					return itemsInstance;
				}
				set
				{
					itemsInstance = value;
					setValue("items", value);
				}
			}

			public List<global::Belvinia.Entities.Price> price
			{
			    get 
				{
					if(prices == null)
						prices = convertToList<global::Belvinia.Entities.Price>("price", global::Belvinia.Entities.Price.ConvertToPrice);
					return prices; 
				}
			    set
				{
					prices = value;
					setValue("price", value);
				}
			}

			public Content()
			{
			}

			public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
			{
				var dict = new Dictionary<string, object>();
				AddValueToDictionary("items", items, skipNulls, ref dict);
				AddValueToDictionary("price", this.price, skipNulls, ref dict);
				return dict;
			}
		}
	}
}
