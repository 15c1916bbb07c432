using UnityEngine;

/// <summary>
/// The leaderboards scene's screen.
/// </summary>
public class LeaderboardScreen : MonoBehaviour
{
	public enum LeaderboardType
	{
		BowlingMaster
	}

	/// <summary>
	/// The leaderboard to open, set before the leaderboards scene loads.
	/// </summary>
	public static LeaderboardType TypeToOpen;
}
