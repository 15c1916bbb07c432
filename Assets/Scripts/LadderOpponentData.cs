/// <summary>
/// A master of a ladder: name and score.
/// </summary>
public class LadderOpponentData
{
	public string name;
	public int score;
}
