using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// An item that a profile can hold in its inventory.
	/// </summary>
	[Serializable]
	public class Item : Resource
	{
		public Item() : base()
		{
		}

		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "Item";
			}
		}
	}
}
