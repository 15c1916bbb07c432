using UnityEngine;
using Xunit;

public class BallTests
{
	[Fact]
	public void ThrownBall_RollsSteersAndPushesPins_FloorAndGutterContacts()
	{
		GameManager gm = Scene.Game("Thunder");
		UserDataManager.Instance.userData.currentBowlId = "ball_thunder";
		Pin pin = Scene.Pin();
		GameObject floor = Scene.Layer(GlobalConst.sFloorLayer);
		// Readied at the origin, the ball falls until the floor holds it. Its prefab names its type.
		Ball ball = Scene.Play(gm);
		Assert.Equal(BallType.Thunder, ball.BallType);
		AudioSource[] sounds = ball.BallSounds.GetComponentsInChildren<AudioSource>();
		Rigidbody body = ball.GetComponent<Rigidbody>();
		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(floor, new ContactPoint[0]));
		Assert.True(sounds[(int)BallSounds.SoundType.Floor].isPlaying && body.isKinematic);

		Input.acceleration = new Vector3(0.5f, 0, 0);
		ball.Throw(new Vector3(0, 0, 60f * body.mass), new Vector3(10f, 0, 0));
		gm.CurrentState = GameManager.State.Throw_BallThrowed;
		ball.gameObject.SendMessage("OnCollisionStay", new Collision(floor, new ContactPoint[0]));
		for (int i = 0; i < 30; i++)
		{
			Host.RunFrame();
		}
		Assert.True(sounds[(int)BallSounds.SoundType.Roll].isPlaying);
		Assert.Equal(1f, body.velocity.z, 3);
		// Tilt: 0.5 x controlValue each step of 1/60 s over 30 steps; the lane slows the spin.
		Assert.Equal(0.25f * ball.controlValue / body.mass, body.velocity.x, 3);
		Assert.True(ball.transform.position.z > 0.4f && body.angularVelocity.x > 0);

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
		Assert.Equal(new Vector3(0, 0, ball.GetMaxPowerValue() / 60f).ToString(), pin.GetComponent<Rigidbody>().velocity.ToString());
		Assert.True(sounds[(int)BallSounds.SoundType.Pin].isPlaying && !sounds[(int)BallSounds.SoundType.Roll].isPlaying);

		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(Scene.Layer(GlobalConst.sGutterLayer), new ContactPoint[0]));
		Assert.True(ball.inGutter);
	}
}
