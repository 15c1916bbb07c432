using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// An amount of one item granted by a package, reward or achievement.
	/// </summary>
	[Serializable]
	public class AddedValue : DictionaryBasedEntity
	{
		public string item_label
		{
			get
			{
				return getValueOrDefault<string>("item_label");
			}
			set
			{
				setValue("item_label", value);
			}
		}

		public uint quantity
		{
			get
			{
				return getValueOrDefault<uint>("quantity");
			}
			set
			{
				setValue("quantity", value);
			}
		}
	}
}
