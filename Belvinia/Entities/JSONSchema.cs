/*
 * Wraps a JSON schema resource whose "content" entry carries a version string and the schema
 * itself as a nested dictionary. Content is built from the stored dictionary on first read and
 * cached. ToDictionary adds it to the base Resource fields.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{

	[Serializable]
	public class JSONSchema : Resource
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
					// the data is checked again on the next read.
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
					// Storing value.Data, not the Content object, keeps the entry a plain
					// dictionary that the getter can wrap again.
					setValue("content", value.Data);
				}
			}
		}
		/// <summary>
		/// This is kept outside the entity's data, so it is neither read from the data nor written
		/// by ToDictionary.
		/// </summary>
		[JsonIgnore]
		public string StringSchema { get; set; }
		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "JSONSchema";
			}
		}

		public JSONSchema()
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

			public string version
			{
			    get 
				{
					return getValueOrDefault<string>("version"); 
				}
			    set
				{
					setValue("version", value);
				}
			}

			public Dictionary<string, object> schema
			{
			    get 
				{
					// This reads dataRepresentation directly. A missing key and a value that is
					// not a Dictionary<string, object> both give null.
					return dataRepresentation.ContainsKey("schema")? dataRepresentation["schema"] as Dictionary<string, object> : null; 
				}
			    set
				{
					setValue("schema", value);
				}
			}
			public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
			{
				var dict = new Dictionary<string, object>();
				AddValueToDictionary("version", version, skipNulls, ref dict);
				AddValueToDictionary("schema", schema, skipNulls, ref dict);
				return dict;
			}
		}
	}

}
