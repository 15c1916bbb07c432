using System;


namespace Belvinia.Entities
{
	/// <summary>
    /// A Currency <see cref="Belvinia.Entities.Resource"/> is a label for an currency resource that can be modified by the customers. The player may give the customer the possibility to pay for an item in such currency. It can be anything from fake monopoly bills to funny hats in Minecraft.
	/// </summary>
	[Serializable]
	public class Currency : Item
	{
		/// <summary>
		/// Adds no fields of its own; it differs from Item only by the "Currency" filter type.
		/// </summary>
		public Currency(): base()
		{
		}

        [JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "Currency";
			}
		}
    }
}
