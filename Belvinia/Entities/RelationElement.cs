using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// An element of a relation between a profile and resources (inventory, friends, transactions).
	/// </summary>
	[Serializable]
	public abstract class RelationElement : DictionaryBasedEntity
	{
		[JsonIgnore]
		public abstract string TypeInFilter { get; }

		public string relation_type
		{
			get
			{
				return getValueOrDefault<string>("relation_type");
			}
			set
			{
				setValue("relation_type", value);
			}
		}
	}
}
