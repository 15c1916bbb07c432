using System.Collections.Generic;

/// <summary>
/// The player's inventory: item id to amount held.
/// </summary>
public class BowlingInventoryData
{
	public const string SOFT_CURRENCY = "soft";
	public const string HARD_CURRENCY = "hard";
	public const string MINIGAME_CURRENCY = "minigame";
	public const string POWER_UP = "powerUp";

	public Dictionary<string, uint> items = new Dictionary<string, uint>();

	public uint hardCurrency
	{
		get
		{
			uint amount;
			items.TryGetValue(HARD_CURRENCY, out amount);
			return amount;
		}
	}
}
