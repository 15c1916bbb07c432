using UnityEngine;
using Xunit;

public class ActorTests
{
	[Fact]
	public void StateReachesEveryActor_RemoteShadowFollowsBall_ArrowsBlinkInTurn()
	{
		GameManager gm = Scene.Game(offline: false);
		Ball ball = Scene.Ball();
		Pin pin = Scene.Pin();

		GameObject shadowPrefab = Scene.Prefab("Balls/Shadow");
		shadowPrefab.transform.position = new Vector3(0, 0.1f, 0);
		shadowPrefab.AddComponent<PhotonView>();
		shadowPrefab.AddComponent<ShadowBall>();
		// Another client's shadow: it attaches itself to this client's ball.
		Transform shadow = Object.Instantiate(shadowPrefab).transform;

		Sprite on = new Sprite();
		GameObject arrowsPrefab = Scene.Prefab("Arrows");
		Arrows arrows = arrowsPrefab.AddComponent<Arrows>();
		arrows.onArrow = on;
		arrows.firstArrows = new[] { arrowsPrefab.AddComponent<SpriteRenderer>() };
		arrows.secondArrows = new[] { arrowsPrefab.AddComponent<SpriteRenderer>() };
		arrows.thirdArrows = new[] { arrowsPrefab.AddComponent<SpriteRenderer>() };
		arrows = Object.Instantiate(arrows);
		Assert.Same(gm.mArrows, arrows.transform);
		Assert.Same(gm.World, arrows.transform.parent);
		Host.RunFrame();

		ball.transform.position = new Vector3(1, 2, 3);
		pin.ApplyBallPower(new Vector3(0, 0, 1));
		gm.CurrentState = GameManager.State.Throw_HandleNextBall;
		Assert.Equal(gm.BallOrigin.position.ToString(), ball.transform.position.ToString());
		Assert.False(pin.IsDown);

		string lit = "";
		foreach (float y in new[] { 0.5f, -0.3f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f })
		{
			ball.transform.position = new Vector3(1, y, 3);
			Host.RunFrame(0.3f);
			Assert.Equal(new Vector3(1, Mathf.Min(0.1f, y), 3).ToString(), shadow.position.ToString());
			int group = System.Array.FindIndex(new[] { arrows.firstArrows, arrows.secondArrows, arrows.thirdArrows }, g => g[0].sprite == on);
			lit += group;
		}
		Assert.Equal("012-1012-1", lit);
	}
}
