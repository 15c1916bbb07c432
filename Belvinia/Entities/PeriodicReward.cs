using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// A claimed daily or hourly reward: the items granted into the inventory.
	/// </summary>
	[Serializable]
	public class PeriodicReward : DictionaryBasedEntity
	{
	}
}
