/*
 * Carries the fields for submitting a score: application id, leaderboard id, profile id and an
 * integer value. All are kept in the entity's key-value data, and ToDictionary writes them out in
 * that order.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
	[Serializable]
	public class ScoreSubmission : DictionaryBasedEntity
	{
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
		public string leaderboard_id
		{
		    get 
			{ 
				return getValueOrDefault<string>("leaderboard_id"); 
			}
		    set
			{
				setValue("leaderboard_id", value);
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
		/// <summary>
		/// Unlike Score's nullable value, this is a plain int, so reading it always gives a number.
		/// </summary>
		public int value
		{
		    get 
			{ 
				return getValueOrDefault<int>("value"); 
			}
		    set
			{
				setValue("value", value);
			}
		}

		public ScoreSubmission()
		{
		}

		public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
		{
			var dict = new Dictionary<string, object>();
			AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
			AddValueToDictionary("leaderboard_id", leaderboard_id, skipNulls, ref dict);
			AddValueToDictionary("profile_id", profile_id, skipNulls, ref dict);
			AddValueToDictionary("value", value, skipNulls, ref dict);
			return dict;
		}
	}

}
