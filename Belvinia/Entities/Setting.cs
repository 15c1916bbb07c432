/*
 * Models a setting resource whose content has a type string, a data value of any shape and a
 * schema label. The content is wrapped from its stored dictionary on first read. DisplayableData
 * renders the data as text according to its type, and ToDictionary appends the content to the base
 * Resource fields.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
	[Serializable]
	public class Setting : Resource
	{
		Content contentInstance;
		public Content content
		{
			get
			{
				if(contentInstance == null)
				{
					Dictionary<string,object> dict = getAsDict("content");
					// Without a "content" dictionary, null is returned and nothing is cached, so
					// the next read looks again.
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
					setValue("content", value.Data);
				}
			}
		}
		[JsonIgnore]
		public string DisplayableData 
		{
			get
			{
				// Content must be present, or this throws. For type "JSON", the data goes through
				// JSONConverter.ToJSON. Any other type, including a null type, uses
				// data.ToString(), which needs data to be non-null.
				switch (content.type)
				{
				case "JSON":
					return JSONConverter.ToJSON (content.data);
				default:
					return content.data.ToString ();
				}
			}
		}

		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "Setting";
			}
		}

		public Setting()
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
			public Content()
			{
			}

			public string type
			{
			    get 
				{ 
					return getValueOrDefault<string>("type"); 
				}
			    set
				{
					setValue("type", value);
				}
			}
			public object data
			{
			    get 
				{ 
					// Returns the raw value under "data" unchanged, whatever its type, or null
					// when the key is missing.
					if(dataRepresentation.ContainsKey("data")){
						return dataRepresentation["data"];
					}
					return null;
				}
			    set
				{
					setValue("data", value);
				}
			}
			public string schema_label
			{
			    get 
				{ 
					return getValueOrDefault<string>("schema_label"); 
				}
			    set
				{
					setValue("schema_label", value);
				}
			}

			public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
			{
				var dict = new Dictionary<string, object>();
				AddValueToDictionary("type", type, skipNulls, ref dict);
				AddValueToDictionary("data", data, skipNulls, ref dict);
				AddValueToDictionary("schema_label", schema_label, skipNulls, ref dict);
				return dict;
			}
		}
	}

}
