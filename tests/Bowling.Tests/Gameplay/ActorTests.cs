using UnityEngine;
using Xunit;

public class ActorTests
{
	[Fact]
	public void StateReachesEveryActor_ShadowFollowsBall_ArrowsBlinkWhileTheBallWaits()
	{
		GameManager gm = Scene.Game();
		Pin pin = Scene.Pin();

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
		Ball ball = Scene.Play(gm);
		Transform shadow = Object.FindObjectOfType<ShadowBall>().transform;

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
			Assert.Equal(new Vector3(1, Mathf.Min(0f, y), 3).ToString(), shadow.position.ToString());
			int group = System.Array.FindIndex(new[] { arrows.firstArrows, arrows.secondArrows, arrows.thirdArrows }, g => g[0].sprite == on);
			lit += group;
		}
		Assert.Equal("012-1012-1", lit);
		gm.CurrentState = GameManager.State.Throw_BallThrowed;
		Assert.False(arrows.gameObject.activeSelf);
	}
}
