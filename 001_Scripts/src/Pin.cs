using UnityEngine;

/// <summary>
/// A pin. The ball's push marks it down; GameManager counts the pins marked down when it shows a
/// throw's results, and the marks are cleared for the next ball, so each throw counts the pins it
/// knocked down.
/// </summary>
public class Pin : BowlingActor
{
	public bool IsDown { get; private set; }

	public void ApplyBallPower(Vector3 force)
	{
		GetComponent<Rigidbody>().AddForce(force);
		IsDown = true;
	}

	public override void PostGameManagerStateIs(GameManager.State state)
	{
		if (state == GameManager.State.Throw_HandleNextBall)
		{
			IsDown = false;
		}
	}
}
