/*
 * Represents one score record: its id, the owning profile id, a nullable value and rank, and an
 * optional embedded profile of a caller-chosen AbstractProfile subtype. The non-generic Score is
 * the variant fixed to Profile. The embedded profile is built from the "profile" dictionary on
 * first read and cached. Setting it replaces both the cache and the stored entry.
 */
using System.Collections.Generic;

using System;

namespace Belvinia.Entities
{
	[Serializable]
	public class Score<TProfile> : DictionaryBasedEntity where TProfile: AbstractProfile,new()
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

		public string profile_id
		{
		    get 
			{ 
				return getValueOrDefault<string>("profile_id"); 
			}
		    set
			{
				setValue("profile_id", value);
			}
		}

		public int? value
		{
			get 
			{ 
				return getValueOrDefault<int?>("value"); 
			}
			set
			{
				setValue("value", value);
			}
		}

		public int? rank
		{
		    get 
			{ 
				return getValueOrDefault<int?>("rank"); 
			}
		    set
			{
				setValue("rank", value);
			}
		}

		TProfile profileInstance;
		public TProfile profile
		{
			get
			{
				if(profileInstance == null)
				{
					Dictionary<string,object> dict = getAsDict("profile");
					// With no profile dictionary, null is returned and nothing is cached.
					if(dict == null)
						return null;
					// TProfile is created through Activator.CreateInstance, which the new()
					// constraint allows. It is then given the raw profile dictionary as its Data.
					profileInstance = (TProfile)Activator.CreateInstance(typeof(TProfile));
					profileInstance.Data = getAsDict("profile");
				}
				return profileInstance;
			}
			set
			{
				// Setting the profile also replaces profileInstance, so the getter gives the profile
				// set, even after a read.
				profileInstance = value;
				setValue("profile", value);
			}
		}

		public Score()
		{
		}

		/// <summary>
		/// Writes profile_id, value, rank and profile; id is readable from the data but is not
		/// written here.
		/// </summary>
		public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
		{
			var dict = new Dictionary<string, object>();
			AddValueToDictionary("profile_id", profile_id, skipNulls, ref dict);
			AddValueToDictionary("value", value, skipNulls, ref dict);
			AddValueToDictionary("rank", rank, skipNulls, ref dict);
			AddValueToDictionary("profile", profile, skipNulls, ref dict);
			return dict;
		}
	}

	public class Score : Score<Profile>
	{

		public Score()
		{
			
		}
	}
}
