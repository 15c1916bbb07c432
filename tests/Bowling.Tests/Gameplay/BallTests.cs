using UnityEngine;
using Xunit;

public class BallTests
{
	[Fact]
	public void ThrownBall_RollsSteersAndPushesPins_FloorAndGutterContacts()
	{
		GameManager gm = Scene.Game();
		Ball ball = Scene.Ball(power: 3f);
		Pin pin = Scene.Pin();
		GameObject floor = Scene.Layer(GlobalConst.sFloorLayer);
		AudioSource[] sounds = ball.BallSounds.GetComponentsInChildren<AudioSource>();
		Rigidbody body = ball.GetComponent<Rigidbody>();
		Host.RunFrame();

		// Readied at the origin, the ball falls until the floor holds it.
		gm.CurrentState = GameManager.State.Throw_HandleNextBall;
		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(floor, new ContactPoint[0]));
		Assert.True(sounds[(int)BallSounds.SoundType.Floor].isPlaying && body.isKinematic);

		gm.mMyTurn = true;
		Input.acceleration = new Vector3(0.5f, 0, 0);
		ball.Throw(new Vector3(0, 0, 60f), new Vector3(10f, 0, 0));
		gm.CurrentState = GameManager.State.Throw_BallThrowed;
		ball.gameObject.SendMessage("OnCollisionStay", new Collision(floor, new ContactPoint[0]));
		for (int i = 0; i < 30; i++)
		{
			Host.RunFrame();
		}
		Assert.True(sounds[(int)BallSounds.SoundType.Roll].isPlaying);
		Assert.Equal(1f, body.velocity.z, 3);
		// Tilt: 0.5 x controlValue 10 each step of 1/60 s over 30 steps.
		Assert.Equal(2.5f, body.velocity.x, 3);
		Assert.True(ball.transform.position.z > 0.4f && ball.transform.position.x > 0.6f);

		// On the bot's turn the bot tilts toward the lane centre, left of the ball.
		gm.mMyTurn = false;
		gm.mBotOpponent = true;
		float sideways = body.velocity.x;
		Host.RunFrame();
		Assert.True(body.velocity.x < sideways);

		gm.CurrentState = GameManager.State.Throw_WaitBeforeEnd;
		ContactPoint contact = new ContactPoint(new Vector3(0, 0, -1), pin.GetComponent<Collider>());
		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(pin.gameObject, new[] { contact }));
		Host.RunFrame();
		Assert.True(pin.IsDown && ball.ballHitPins);
		Assert.Equal(new Vector3(0, 0, 3f / 60f).ToString(), pin.GetComponent<Rigidbody>().velocity.ToString());
		Assert.True(sounds[(int)BallSounds.SoundType.Pin].isPlaying && !sounds[(int)BallSounds.SoundType.Roll].isPlaying);

		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(Scene.Layer(GlobalConst.sGutterLayer), new ContactPoint[0]));
		Assert.True(ball.inGutter);
	}
}
