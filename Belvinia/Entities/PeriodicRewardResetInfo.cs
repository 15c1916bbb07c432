using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// When the next periodic reward can be claimed, with the server's time of the answer.
	/// </summary>
	[Serializable]
	public class PeriodicRewardResetInfo : DictionaryBasedEntity
	{
		public DateTime reset_time
		{
			get
			{
				return getValueOrDefault<DateTime>("reset_time");
			}
			set
			{
				setValue("reset_time", value);
			}
		}

		public DateTime current_time
		{
			get
			{
				return getValueOrDefault<DateTime>("current_time");
			}
			set
			{
				setValue("current_time", value);
			}
		}
	}
}
