using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
	/// <summary>
	/// Currency label to amount.
	/// </summary>
	[Serializable]
	public class Price : Dictionary<string, uint>
	{
		/// <summary>
		/// Turns one parsed JSON element (a dictionary of currency to amount) into a Price.
		/// </summary>
		public static Price ConvertToPrice(object value)
		{
			Price price = new Price();
			foreach (KeyValuePair<string, object> pair in (IDictionary<string, object>)value)
			{
				price[pair.Key] = Convert.ToUInt32(pair.Value);
			}
			return price;
		}
	}
}
