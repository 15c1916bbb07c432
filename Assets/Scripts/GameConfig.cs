/// <summary>
/// The game's configs, each read from its JSON file under Resources/Configs.
/// </summary>
public class GameConfig
{
	public ItemsDataConfig itemsData;
	public IAPConfig iaps;
	public ConstantsConfig constants;
	public HintsConfig hintsConfig;
	public LadderConfig ladderConfig;
}
