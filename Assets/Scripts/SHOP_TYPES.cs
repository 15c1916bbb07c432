/// <summary>
/// Shop types of items (ItemProperty.shopType).
/// </summary>
public static class SHOP_TYPES
{
	/// <summary>
	/// Won at the slots rather than bought.
	/// </summary>
	public const string SPECIAL = "special";
}
