using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// A leaderboard: scores ordered ascending or descending, keeping each player's best score
	/// unless worse scores are accepted.
	/// </summary>
	[Serializable]
	public class Leaderboard : DictionaryBasedEntity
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

		public string name
		{
			get
			{
				return getValueOrDefault<string>("name");
			}
			set
			{
				setValue("name", value);
			}
		}

		public bool is_order_ascending
		{
			get
			{
				return getValueOrDefault<bool>("is_order_ascending");
			}
			set
			{
				setValue("is_order_ascending", value);
			}
		}

		public bool is_worse_score_accepted
		{
			get
			{
				return getValueOrDefault<bool>("is_worse_score_accepted");
			}
			set
			{
				setValue("is_worse_score_accepted", value);
			}
		}
	}
}
