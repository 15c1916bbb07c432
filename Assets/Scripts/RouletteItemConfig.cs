/// <summary>
/// The reward of a roulette slot as the roulette config gives it.
/// </summary>
public class RouletteItemConfig
{
}
