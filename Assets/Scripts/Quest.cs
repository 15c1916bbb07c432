/// <summary>
/// A quest assigned to the player: reach Treshold of its goal. goal is the localisation key of the
/// goal's text, with {0} for the Treshold.
/// </summary>
public class Quest
{
	public string goal;
	public bool RewardClaimed;
	public int CurrentProgress;
	public int Treshold;

	public string GetDescription()
	{
		return Localization.Localize(goal, Treshold);
	}
}
