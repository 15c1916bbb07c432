using System.Collections.Generic;
using Belvinia.Entities;

public class BowlingData
{
	/// <summary>
	/// One item of the items config.
	/// </summary>
	public class ItemData
	{
		public string id;
		public string name;
		public string itemType;
		public string image;
		public int requiredLevel;
		public BallProperty properties;
		public List<Price> prices;
	}
}
