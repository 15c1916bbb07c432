/*
 * Represents a session with its id, application id, account id and a free-form properties
 * dictionary. AccessToken and TokenSecret read and write fixed keys inside properties.
 * ProviderName looks up the provider, so the TokenSecret getter can refuse sessions whose provider
 * is not "twitter". ToDictionary writes only the three id fields, not properties.
 */
using System.Collections.Generic;

using System;
namespace Belvinia.Entities
{
	[Serializable]
	public class Session : DictionaryBasedEntity
	{
		public string id
		{
		    get 
			{ 
				return getValueOrDefault<string>("id"); 
			}
		    set
			{
				setValue("id", value);
			}
		}
		public string application_id
		{
		    get 
			{ 
				return getValueOrDefault<string>("application_id"); 
			}
		    set
			{
				setValue("application_id", value);
			}
		}

		public string account_id
		{
		    get 
			{ 
				return getValueOrDefault<string>("account_id"); 
			}
		    set
			{
				setValue("account_id", value);
			}
		}
		public Dictionary<string, object> properties
		{
		    get 
			{ 
				// The "properties" entry is read through getAsDict on every access; nothing is
				// cached here.
				return getAsDict("properties");
			}
		    set
			{
				setValue("properties", value);
			}
		}

		public Session()
		{
		}

		public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
		{
			var dict = new Dictionary<string, object>();
			AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
			AddValueToDictionary("account_id", account_id, skipNulls, ref dict);
			AddValueToDictionary("id", id, skipNulls, ref dict);
			return dict;
		}

		[JsonIgnore]
		public string AccessToken
		{
			get
			{
				if(properties == null)
					return null;
				// Gives null when the key is missing or holds a non-string value.
				return properties.ContainsKey("access_token") ? properties["access_token"] as string : null;
			}
			set
			{
				// When no properties exist, an empty dictionary is stored first and the key is set
				// afterwards.
				if(properties == null)
					properties = new Dictionary<string, object>();
				properties["access_token"] = value;
			}
		}

		[JsonIgnore]
		public string TokenSecret
		{
			get
			{
				if(properties == null)
					return null;
				// The provider check comes after the null test, so a session without properties
				// returns null rather than throwing. The setter makes no provider check at all.
				if(ProviderName != "twitter")
					throw new InvalidSDKUsageException("Twitter specific property");
				return properties.ContainsKey("access_token_secret") ? properties["access_token_secret"] as string : null;
			}
			set
			{
				if(properties == null)
					properties = new Dictionary<string, object>();
				properties["access_token_secret"] = value;
			}
		}

		[JsonIgnore]
		string ProviderName
		{
			get
			{
				if(properties == null)
					return null;
				// The indexer throws KeyNotFoundException for a missing key, and that is turned
				// into null. A value that is not a string also gives null.
				try
				{
					return properties["oauth_provider_name"] as string;
				}
				catch(KeyNotFoundException)
				{
					return null;
				}
			}
		}
	}

}
