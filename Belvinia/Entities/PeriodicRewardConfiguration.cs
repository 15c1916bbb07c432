/*
 * Configures periodic rewards as a Resource whose content combines three reward kinds: exact
 * rewards, incremental rewards and a list of random rewards. The resource and its Content each
 * build their nested entities from the raw data on first access, cache them and write them back
 * through their setters. ToDictionary rebuilds nested dictionaries from those cached entities. The
 * filter type name returned differs from the class name.
 */
using System.Collections.Generic;

using Belvinia.Entities;

namespace Belvinia.Entities
{
	public class PeriodicRewardConfiguration : Resource
	{
		public PeriodicRewardConfiguration() : base()
		{
		}
		public override string TypeInFilter
		{
			get {
				return "ConfigurableDailyRewardSettings";
			}
		}

		Content contentInstance;
		public Content content
		{
			get 
			{
				// A Content is created even without a "content" dictionary, so this getter never
				// returns null. The Content object itself is then stored under "content" through
				// the setter.
				if(contentInstance == null)
				{
					Dictionary<string, object> dict = getAsDict("content");
					contentInstance = new Content();
					contentInstance.Data = dict;
					content = contentInstance;
				}
				return contentInstance;
			}
			set 
			{
				contentInstance = value;
				setValue("content", value);
			}
		}
			
		public override Dictionary<string, object> ToDictionary(bool skipNulls)
		{
			Dictionary<string, object> pDict = base.ToDictionary(skipNulls);
			if(content == null)
			{
				AddValueToDictionary("content", null, skipNulls, ref pDict);

			}
			else
			{
				AddValueToDictionary("content", content.ToDictionary(skipNulls), skipNulls, ref pDict);
			}
			return pDict;
		}

		public class Content : DictionaryBasedEntity
		{

			List<RandomRewardConfiguration> randomConfig;

			public List<RandomRewardConfiguration> random_rewards
			{
				get 
				{ 
					if(randomConfig == null)
					{
						// This assigns both the field and the property, so the converted list is
						// cached and also stored under "random_rewards".
						random_rewards = randomConfig = convertToList<RandomRewardConfiguration>("random_rewards");
					}
					return randomConfig; 
				}
			    set
				{
					randomConfig = value;
					setValue("random_rewards", value);
				}
			}
			
			IncrementalRewardConfiguration incrementalConfig;
			
			public IncrementalRewardConfiguration incremental_rewards
			{
			    get 
				{ 
					if(incrementalConfig == null)
					{
						var incDict = getAsDict("incremental_rewards");
						// Only a present dictionary produces an entity. Otherwise the getter
						// returns null and checks the data again on the next read.
						if(incDict != null)
						{
							incrementalConfig = new IncrementalRewardConfiguration();
							incrementalConfig.Data = incDict;
							// Going through the setter stores the entity under
							// "incremental_rewards", replacing the raw dictionary it was built
							// from.
							incremental_rewards = incrementalConfig;
						}
					}
					return incrementalConfig; 
				}
			    set
				{
					incrementalConfig = value;
					setValue("incremental_rewards", value);
				}
			}
			
			ExactRewardsConfiguration exactConfig;
			
			public ExactRewardsConfiguration exact_rewards
			{
			    get 
				{ 
					if(exactConfig == null)
					{
						var exDict = getAsDict("exact_rewards");
						if(exDict != null)
						{
							exactConfig = new ExactRewardsConfiguration();
							exactConfig.Data = exDict;
							// As with incremental rewards, the new entity replaces the raw
							// dictionary in the data.
							exact_rewards = exactConfig;
						}
					}
				    return exactConfig; 
				}
			    set
				{
					exactConfig = value;
					setValue("exact_rewards", value);
				}
			}

			public override Dictionary<string, object> ToDictionary(bool skipNulls)
			{
				var dict = new Dictionary<string, object>();
				// Each nested configuration is written as its own dictionary, or as null when it
				// is absent.
				if(exact_rewards != null)
				{
					AddValueToDictionary("exact_rewards", exact_rewards.ToDictionary(skipNulls), skipNulls, ref dict);
				}
				else
				{
					AddValueToDictionary("exact_rewards", null, skipNulls, ref dict);
				}

				if(incremental_rewards != null)
				{
					AddValueToDictionary("incremental_rewards", incremental_rewards.ToDictionary(skipNulls), skipNulls, ref dict);
				}
				else
				{
					AddValueToDictionary("incremental_rewards", null, skipNulls, ref dict);
				}

				// Random rewards are converted one element at a time into dictionaries; a missing
				// list is passed on as null.
				List<object> random_rewards_temp = null;
				if(random_rewards != null)
				{
					random_rewards_temp = new List<object>();
					for(int i = 0; i < random_rewards.Count; i++)
					{
						RandomRewardConfiguration item = random_rewards[i];
						random_rewards_temp.Add(item.ToDictionary(skipNulls));
					}
				}

				AddValueToDictionary("random_rewards", random_rewards_temp, skipNulls, ref dict);

				return dict;
			}
		}
	}

}
