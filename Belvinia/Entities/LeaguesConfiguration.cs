/*
 * Describes league configuration as a Resource: a rating property name plus a list of leagues.
 * Each league has a size, a name, a minimum and maximum rating, and rank-based rewards. Each level
 * wraps its part of the raw data in a typed entity on first read and caches it. ToDictionary walks
 * the same tree from the top and turns the nested Content, every league and every reward tier into
 * a dictionary, while item collections are handed on as they are.
 */
using System.Collections.Generic;


namespace Belvinia.Entities
{
	public class LeaguesConfiguration : Resource
	{
		public LeaguesConfiguration() : base()
		{
		}
		public override string TypeInFilter
		{
			get {
				return "LeaguesConfiguration";
			}
		}
		Content contentInstance;
		public Content content
		{
			get 
			{
				// Unlike the content getters that return null, this one creates a Content even
				// when no "content" dictionary exists, so it never returns null.
				if(contentInstance == null)
				{
					Dictionary<string, object> dict = getAsDict("content");
					contentInstance  = new Content();
					contentInstance.Data = dict;
					// Routing through the setter stores the Content object itself under "content",
					// not its Data dictionary.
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
				// Content is converted to its own dictionary here rather than being passed on as
				// an entity.
				AddValueToDictionary("content", content.ToDictionary(skipNulls), skipNulls, ref pDict);
			}

			return pDict;
		}
		public class Content : DictionaryBasedEntity
		{
			private List<LeagueConfig> leagueConfigs;
			public List<LeagueConfig> leagues
			{
			    get 
				{ 
					if(leagueConfigs == null)
						leagues = convertToList<LeagueConfig>("leagues"); 
					return leagueConfigs; 
				}
			    set
				{
					leagueConfigs = value;
					setValue("leagues", value);
				}
			}
			public string rating_property_name
			{
			    get 
				{ 
					return getValueOrDefault<string>("rating_property_name"); 
				}
			    set
				{
					setValue("rating_property_name", value);
				}
			}

			public Content()
			{
			}
			
			public override Dictionary<string, object> ToDictionary(bool skipNulls)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				AddValueToDictionary("rating_property_name", rating_property_name, skipNulls, ref dict);
				// This stays null when there are no leagues, and null is then passed to
				// AddValueToDictionary. With two leagues it becomes a list of two dictionaries,
				// one per LeagueConfig, in list order.
				List<object> leagues_temp = null;
				if(leagues != null)
				{
					leagues_temp = new List<object>();
					for(int i = 0; i < leagues.Count; i++)
					{
						LeagueConfig item = leagues[i];
						leagues_temp.Add(item.ToDictionary(skipNulls));
					}
				}
				AddValueToDictionary("leagues", leagues_temp, skipNulls, ref dict);
				return dict;
			}
		}


	}

	public class LeagueConfig : DictionaryBasedEntity
	{

		public int size
		{
		    get { return getValueOrDefault<int>("size"); }
		    set { setValue("size", value); }
		}

		public string name
		{
		    get { return getValueOrDefault<string>("name"); }
		    set { setValue("name", value); }
		}

		public int min_rating
		{
		    get { return getValueOrDefault<int>("min_rating"); }
		    set { setValue("min_rating", value); }
		}

		public int max_rating
		{
		    get { return getValueOrDefault<int>("max_rating"); }
		    set { setValue("max_rating", value); }
		}

        List<RewardConfig> rewardsConfig;
		public List<RewardConfig> rewards
        {
            get
            {
                if (rewardsConfig == null)
                    this.rewards = convertToList<RewardConfig>("rewards");
                return rewardsConfig;
            }
            set
            {
                rewardsConfig = value;
                this.setValue("rewards", value);
            }
        }

		
		public override Dictionary<string, object> ToDictionary(bool skipNulls)
		{
			var pDict = new Dictionary<string, object>();
			AddValueToDictionary("size", size, skipNulls, ref pDict);
			AddValueToDictionary("name", name, skipNulls, ref pDict);
			AddValueToDictionary("min_rating", min_rating, skipNulls, ref pDict);
			AddValueToDictionary("max_rating", max_rating, skipNulls, ref pDict);
			List<object> rewards_temp = null;
			if(rewards != null)
			{
				rewards_temp = new List<object>();
				for(int i = 0; i < rewards.Count; i++)
				{
					RewardConfig item = rewards[i];
					rewards_temp.Add(item.ToDictionary(skipNulls));
				}
			}
			AddValueToDictionary("rewards", rewards_temp, skipNulls, ref pDict);
			return pDict;
		}
		
		/// <summary>
		/// One reward tier of a league: a starting rank, an ending rank and the items granted for
		/// that range.
		/// </summary>
		public class RewardConfig : DictionaryBasedEntity
		{
			Inventory.ItemsCollection rewards;

			public int rank_range_start
			{
			    get { return getValueOrDefault<int>("rank_range_start"); }
			    set { setValue("rank_range_start", value); }
			}

			public int rank_range_end
			{
			    get { return getValueOrDefault<int>("rank_range_end"); }
			    set { setValue("rank_range_end", value); }
			}
			public Inventory.ItemsCollection items
			{
			    get 
				{
					if(rewards == null)
					{
						Dictionary<string, object> itemsDict = getAsDict("items");
						// The items dictionary goes to FromDict even when it is null. The result
						// is stored through the setter, so it is cached and written back under
						// "items".
						items = Inventory.ItemsCollection.FromDict(itemsDict);
					}
				    return rewards; 
				}
			    set
				{
					rewards = value;
					setValue("items", value);
				}
			}
			
			public override Dictionary<string, object> ToDictionary(bool skipNulls)
			{
				var pDict = new Dictionary<string, object>();
				AddValueToDictionary("rank_range_start", rank_range_start, skipNulls, ref pDict);
				AddValueToDictionary("rank_range_end", rank_range_end, skipNulls, ref pDict);
				// Items are passed on as the ItemsCollection itself; they are not converted to a
				// dictionary here, unlike the tiers around them.
				AddValueToDictionary("items", items, skipNulls, ref pDict);
				return pDict;
			}
		}

	}
}
