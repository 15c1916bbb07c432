/// <summary>
/// The player's level (UserData.GetLevel).
/// </summary>
public class LevelData
{
	public int level;
}
