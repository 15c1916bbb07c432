/// <summary>
/// The player's handling of the ball before a throw; PrevState is the handling state before the
/// current one.
/// </summary>
public class BallManager : Singleton<BallManager>
{
	public enum State
	{
		Idle,
		TranslateBall,
		RotateBallDir
	}

	public State PrevState { get; private set; }
}
