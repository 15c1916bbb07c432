using UnityEngine;

/// <summary>
/// A pin. It is down when the ball pushed it, or when it no longer stands on its spot: tipped over
/// (by the ball or by other pins) or moved off it. GameManager counts the pins down when it shows a
/// throw's results. A knocked pin stays down, out of play, for the rest of its rack; a new rack
/// stands every pin again at its place.
/// </summary>
public class Pin : BowlingActor
{
	private bool pushed;

	private Vector3 startPosition;
	private Quaternion startRotation;

	public bool IsDown
	{
		get
		{
			return pushed
				|| Vector3.Angle(transform.up, startRotation * Vector3.up) > GlobalConst.sPinDownAngle
				|| Vector3.Distance(transform.position, startPosition) > GlobalConst.sPinDownDistance;
		}
	}

	public override void Init()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void ApplyBallPower(Vector3 force)
	{
		GetComponent<Rigidbody>().AddForce(force);
		pushed = true;
	}

	public override void PostGameManagerStateIs(GameManager.State state)
	{
		GameManager gm = GameManager.Instance;
		if (state == GameManager.State.Throw_HandleNextBall && gm.CurrentGame.PinsDownInRack(gm.mMyTurn) == 0)
		{
			pushed = false;
			transform.position = startPosition;
			transform.rotation = startRotation;
			Rigidbody body = GetComponent<Rigidbody>();
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
		}
	}
}
