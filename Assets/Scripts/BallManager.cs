using UnityEngine;

/// <summary>
/// The player's handling of the ball before a throw; PrevState is the handling state before the
/// current one. On the player's turn, while the ball waits, a swipe up the screen throws it: the
/// swipe's speed sets the ball's speed between its slowest and fastest, and the swipe's direction
/// its sideways part and its spin.
/// </summary>
public class BallManager : Singleton<BallManager>
{
	public enum State
	{
		Idle,
		TranslateBall,
		RotateBallDir
	}

	/// <summary>
	/// Screen pixels per second of a swipe that throws at the ball's fastest.
	/// </summary>
	public float fastestSwipe = 3000f;

	private bool swiping;
	private Vector3 swipeStart;
	private float swipeStartTime;

	public State PrevState { get; private set; }

	void Update()
	{
		GameManager gm = GameManager.Instance;
		if (!gm.mMyTurn || gm.CurrentState != GameManager.State.Throw_HandleNextBall)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			swiping = true;
			swipeStart = Input.mousePosition;
			swipeStartTime = Time.time;
		}
		else if (swiping && Input.GetMouseButtonUp(0))
		{
			swiping = false;
			Throw(Input.mousePosition - swipeStart, Time.time - swipeStartTime);
		}
	}

	private void Throw(Vector3 swipe, float seconds)
	{
		if (swipe.y <= 0)
		{
			return;
		}
		Ball ball = GameManager.Instance.Ball.GetComponent<Ball>();
		float speed = Mathf.Lerp(ball.GetMinSpeedValue(), ball.GetMaxSpeedValue(), swipe.y / seconds / fastestSwipe);
		float direction = Mathf.Clamp(swipe.x / swipe.y, -1f, 1f);
		// A force and a torque over one physics step give the ball this speed and spin.
		float step = ball.GetComponent<Rigidbody>().mass / Time.fixedDeltaTime;
		ball.Throw(new Vector3(direction * speed, 0, speed) * step, new Vector3(0, direction * ball.GetMaxSpinValue(), 0) * step);
		GameManager.Instance.CurrentState = GameManager.State.Throw_BallThrowed;
	}
}
