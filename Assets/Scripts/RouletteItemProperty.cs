/// <summary>
/// A reward of the roulette: amount of itemID.
/// </summary>
public class RouletteItemProperty
{
	public string itemID;
	public int amount;
}
