using System.Collections.Generic;
using Belvinia.Entities;

/// <summary>
/// The daily rewards' configuration (label "ConfigurableDailyRewardSettings") as its raw content.
/// </summary>
public class DailyRewardResource : Resource
{
	public override string TypeInFilter
	{
		get
		{
			return "ConfigurableDailyRewardSettings";
		}
	}

	public Dictionary<string, object> content
	{
		get
		{
			return getAsDict("content");
		}
	}
}
