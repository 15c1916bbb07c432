/*
 * Holds a reward setup backed by a dictionary: a mode, a rule for what happens on reaching the
 * maximum, and a list of ExactReward entries. The rewards list is converted lazily and cached, and
 * ToDictionary rebuilds a plain dictionary, turning each reward into its own dictionary.
 */
using System.Collections.Generic;
using System;

using Belvinia.Entities;

namespace Belvinia.Entities
{
	[Serializable]
	public class ExactRewardsConfiguration : DictionaryBasedEntity
	{
		/// <summary>
		/// Accepted values for on_reaching_max.
		/// </summary>
		public const string ON_REACHING_MAX_RESET_SEQUENCE = "reset";
		public const string ON_REACHING_MAX_ASSIGN_BEST = "assign_best";
		public const string ON_REACHING_MAX_ASSIGN_NOTHING = "assign_nothing";

		/// <summary>
		/// Accepted values for mode. Note that MODE_STANDARD stores the string "reset_sequence".
		/// </summary>
		public const string MODE_STANDARD = "reset_sequence";
		public const string MODE_ALLOW_HOLES = "allow_holes";


		/// <summary>
		/// Cache for the converted rewards list. The getter fills it on the first read and the
		/// setter replaces it.
		/// </summary>
		List<ExactReward> rewardsInstance;
		public string on_reaching_max
		{
		    get 
			{ 
				return getValueOrDefault<string>("on_reaching_max"); 
			}
		    set
			{
				setValue("on_reaching_max", value);
			}
		}
		public string mode
		{
		    get 
			{ 
				return getValueOrDefault<string>("mode"); 
			}
		    set
			{
				setValue("mode", value);
			}
		}

		public List<ExactReward> rewards
		{
		    get 
			{ 

				// Converts once; the setter writes the converted list back under "rewards".
				if(rewardsInstance == null)
				{
					rewards = convertToList<ExactReward>("rewards");
				}
				return rewardsInstance; 
			}
		    set
			{
				rewardsInstance = value;
				setValue("rewards", value);
			}
		}

		public ExactRewardsConfiguration()
		{
		}

		/// <summary>
		/// Builds a new dictionary from the properties instead of copying Data, so only these three
		/// keys are written.
		/// </summary>
		public override Dictionary<string, object> ToDictionary(bool skipNulls)
		{
			var dict = new Dictionary<string, object>();
			AddValueToDictionary("on_reaching_max", on_reaching_max, skipNulls, ref dict);
			AddValueToDictionary("mode", mode, skipNulls, ref dict);

			List<object> rewards_temp = null;
			// Reading rewards here can trigger the lazy conversion. A null list is passed on as
			// null, not as an empty list.
			if(rewards != null)
			{
				rewards_temp = new List<object>();
				for(int i = 0; i < rewards.Count; i++)
				{
					rewards_temp.Add(rewards[i].ToDictionary(skipNulls));
				}
			}

			AddValueToDictionary("rewards", rewards_temp, skipNulls, ref dict);


			return dict;
		}
	}

}
