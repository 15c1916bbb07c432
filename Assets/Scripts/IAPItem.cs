/// <summary>
/// A product of the app store: its identifier (sku) and the store's price text.
/// </summary>
public class IAPItem
{
	public string Identifier
	{
		get;
		private set;
	}

	public string Price
	{
		get;
		private set;
	}

	public IAPItem(string identifier, string price)
	{
		Identifier = identifier;
		Price = price;
	}
}
