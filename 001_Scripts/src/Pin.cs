using UnityEngine;

/// <summary>
/// A pin. The ball's push marks it down; GameManager counts the pins marked down when it shows a
/// throw's results. A knocked pin stays down, out of play, for the rest of its rack; a new rack
/// stands every pin again at its place.
/// </summary>
public class Pin : BowlingActor
{
	public bool IsDown { get; private set; }

	private Vector3 startPosition;
	private Quaternion startRotation;

	public override void Init()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void ApplyBallPower(Vector3 force)
	{
		GetComponent<Rigidbody>().AddForce(force);
		IsDown = true;
	}

	public override void PostGameManagerStateIs(GameManager.State state)
	{
		GameManager gm = GameManager.Instance;
		if (state == GameManager.State.Throw_HandleNextBall && gm.CurrentGame.PinsDownInRack(gm.mMyTurn) == 0)
		{
			IsDown = false;
			transform.position = startPosition;
			transform.rotation = startRotation;
			Rigidbody body = GetComponent<Rigidbody>();
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
	}
}
