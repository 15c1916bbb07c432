/// <summary>
/// The currency tabs of the IAP store, as the type of the iaps config's entries.
/// </summary>
public static class CURRENCY_SHOP_TYPES
{
	public const string CHIPS = "chips";
	public const string CASH = "cash";
	public const string MINIGAMES = "minigames";
	public const string PACKS = "packs";
}
