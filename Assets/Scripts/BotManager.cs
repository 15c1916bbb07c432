using UnityEngine;

/// <summary>
/// Plays the bot's turns.
/// </summary>
public class BotManager : Singleton<BotManager>
{
	/// <summary>
	/// The bot's tilt steering: a simulated device tilt toward the lane centre (the ball origin's
	/// x), at most one g either way, times the ball's controlValue, as the player's tilt is.
	/// </summary>
	public Vector3 ApplyAccelerometerForce(Ball ball)
	{
		float tilt = Mathf.Clamp(GameManager.Instance.BallOrigin.position.x - ball.transform.position.x, -1f, 1f);
		return new Vector3(tilt * ball.controlValue, 0, 0);
	}
}
