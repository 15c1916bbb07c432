using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameFlowTests : BackendTest
{
	// The player's swipe up the screen, over one frame.
	static void Swipe(GameManager gm)
	{
		Input.mousePosition = new Vector3(500, 100, 0);
		Input.mouseHeld = true;
		Host.RunFrame();
		Input.mousePosition = new Vector3(520, 300, 0);
		Input.mouseHeld = false;
		Host.RunFrame();
	}

	static void RunUntil(GameManager gm, GameManager.State state)
	{
		for (int i = 0; i < 200 && gm.CurrentState != state; i++)
		{
			Host.RunFrame(0.1f);
		}
	}

	[Fact]
	public void Swipes_ThrowTheBall_AndTheMapsFramesArePlayedToTheEnd()
	{
		GameManager gm = Scene.Game();
		PhotonManager.Instance.CurrentMap = new MapData { laneId = "BowlingAlley", framesCount = 4 };
		ScoresHUD hud = ScoresHudTests.Hud(gm);
		List<ContactPoint> pins = new List<ContactPoint>();
		for (int i = 0; i < 10; i++)
		{
			Pin pin = Scene.Pin();
			pin.transform.position = new Vector3(0, 0, 18);
			pins.Add(new ContactPoint(new Vector3(0, 0, -1), pin.GetComponent<Collider>()));
		}
		Ball ball = Scene.Play(gm);
		Rigidbody body = ball.GetComponent<Rigidbody>();

		// The pins down after each ball, counted from the rack's first (-1: into the gutter).
		foreach (int down in new[] { 10, 0, 10, 3, 10, 10, 4, -1 })
		{
			Swipe(gm);
			Assert.Equal(GameManager.State.Throw_BallThrowed, gm.CurrentState);
			Host.RunFrame();
			// The swipe's speed throws at the ball's fastest, a tenth of it to the right, with spin.
			Assert.Equal(ball.GetMaxSpeedValue(), body.velocity.z, 3);
			Assert.Equal(ball.GetMaxSpeedValue() / 10, body.velocity.x, 1);
			Assert.True(body.angularVelocity.y > 0);
			if (down < 0)
			{
				ball.gameObject.SendMessage("OnCollisionEnter", new Collision(Scene.Layer(GlobalConst.sGutterLayer), new ContactPoint[0]));
			}
			// The rolling ball meets the pins.
			while (down > 0 && ball.transform.position.z < 18)
			{
				Host.RunFrame(0.1f);
			}
			Assert.Equal(GameManager.State.Throw_WaitBeforeEnd, gm.CurrentState);
			if (down > 0)
			{
				ball.gameObject.SendMessage("OnCollisionEnter", new Collision(pins[0].otherCollider.gameObject, pins.GetRange(0, down).ToArray()));
			}
			RunUntil(gm, GameManager.State.Throw_HandleNextBall);
		}
		Assert.Equal("X,,20,0,/,33,3,/,53,X,4,0,67", ScoresHudTests.Texts(hud, "myFrames"));
		Assert.Equal("Total: 67", ScoresHudTests.Get<UnityEngine.UI.Text>(hud, "myTotalScore").text);
		Assert.Contains("Game over, final score 67", Logs);

		// No further throw is taken.
		Swipe(gm);
		Assert.Equal(GameManager.State.Throw_ShowTrowResults, gm.CurrentState);
	}

	[Fact]
	public void PinsTippedOrMovedOffTheirSpots_CountAsDown_TurnedOnTheSpotNot()
	{
		GameManager gm = Scene.Game();
		Pin tipped = Scene.Pin();
		Pin moved = Scene.Pin();
		Pin turned = Scene.Pin();
		Scene.Play(gm);
		tipped.transform.rotation = Quaternion.Euler(30, 0, 0);
		moved.transform.position = new Vector3(0.3f, 0, 0);
		turned.transform.rotation = Quaternion.Euler(0, 90, 0);
		gm.CurrentState = GameManager.State.Throw_ShowTrowResults;
		Assert.Equal(2, gm.CurrentGame.PinsDownInRack(true));
	}

	[Fact]
	public void SplitBall_IsGoneWithItsShadowWhenTheNextBallIsReadied()
	{
		GameManager gm = Scene.Game();
		Ball ball = Scene.Play(gm);
		ball.prepareForSplit = true;
		Swipe(gm);
		RunUntil(gm, GameManager.State.Throw_StopTheBall);
		Ball copy = ball.splitBall;
		Assert.True(copy);
		// The ball, the copy and their shadows.
		Assert.Equal(4, gm.BallOrigin.childCount);

		RunUntil(gm, GameManager.State.Throw_HandleNextBall);
		Host.RunFrame();
		Assert.False(copy);
		Assert.Equal(2, gm.BallOrigin.childCount);
		Swipe(gm);
		Assert.Equal(GameManager.State.Throw_BallThrowed, gm.CurrentState);
	}
}
