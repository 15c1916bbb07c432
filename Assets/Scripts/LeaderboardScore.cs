using Belvinia.Entities;

/// <summary>
/// A player's score in a leaderboard or league.
/// </summary>
public class LeaderboardScore<T> where T : BelviniaData, new()
{
	public int value;

	public static LeaderboardScore<T> InitFrom(Score<Profile> score)
	{
		return new LeaderboardScore<T> { value = score.value ?? int.MinValue };
	}
}
