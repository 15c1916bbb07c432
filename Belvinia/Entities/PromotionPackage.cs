/*
 * Represents a promotion as a Resource whose content holds a list of discounts plus nullable begin
 * and end times. The content is wrapped from its stored dictionary on first read and cached.
 * ToDictionary appends it to the base Resource fields.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
	[Serializable]
	public class PromotionPackage : Resource
	{
		Content contentInstance;
		public Content content
		{
			get
			{
				if(contentInstance == null)
				{
					Dictionary<string,object> dict = getAsDict("content");
					// Without a "content" dictionary, nothing is cached and null is returned, so
					// the data is checked again on every read until content exists.
					if(dict == null)
						return null;
					contentInstance = new Content();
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
					// Storing value.Data keeps "content" a plain dictionary that the getter can
					// wrap again later.
					setValue("content", value.Data);
				}
			}
		}
		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "PromotionPackage";
			}
		}

		public PromotionPackage()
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
			List<Discount> discountsInstance;
			public List<Discount> discounts
			{
			    get 
				{ 
					if(discountsInstance == null)
					{
						// The converted list is cached in the field only; it is not written back
						// into the data.
						discountsInstance = convertToList<Discount>("discounts");
					}
					return discountsInstance; 
				}
			    set
				{
					discountsInstance = value;
					setValue("discounts", value);
				}
			}

			public DateTime? begin
			{
			    get 
				{ 
					return getValueOrDefault<DateTime?>("begin"); 
				}
			    set
				{
					setValue("begin", value);
				}
			}
			public DateTime? end
			{
			    get 
				{ 
					return getValueOrDefault<DateTime?>("end"); 
				}
			    set
				{
					setValue("end", value);
				}
			}

			public Content()
			{
			}

			public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
			{
				var dict = new Dictionary<string, object>();
				// The discount list is handed over as is, so its elements are not turned into
				// dictionaries here.
				AddValueToDictionary("discounts", discounts, skipNulls, ref dict);
				AddValueToDictionary("begin", begin, skipNulls, ref dict);
				AddValueToDictionary("end", end, skipNulls, ref dict);
				return dict;
			}
		}
	}

}
