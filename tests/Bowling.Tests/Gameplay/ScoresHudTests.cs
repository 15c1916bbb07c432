using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoresHudTests
{
	static GameObject FramePrefab(string path, int balls)
	{
		GameObject prefab = Scene.Prefab(path);
		FrameScoreHUD frame = prefab.AddComponent<FrameScoreHUD>();
		frame.balls = new Text[balls];
		for (int i = 0; i < balls; i++)
		{
			frame.balls[i] = Scene.Text(prefab.transform);
		}
		frame.total = Scene.Text(prefab.transform);
		return prefab;
	}

	static GameObject NumberPrefab(string path)
	{
		GameObject prefab = Scene.Prefab(path);
		prefab.AddComponent<FrameNumberHUD>().number = Scene.Text(prefab.transform);
		return prefab;
	}

	static Transform Node(Transform parent = null)
	{
		Transform node = new GameObject("Node").transform;
		node.SetParent(parent);
		return node;
	}

	static PlayerInfoUI PlayerInfo()
	{
		PlayerInfoUI info = new GameObject("PlayerInfo").AddComponent<PlayerInfoUI>();
		info.playerName = Scene.Text(info.transform);
		return info;
	}

	// The gameplay scene's scores HUD; the game starts on the next frame.
	internal static ScoresHUD Hud(GameManager gm)
	{
		gm.scoresHUD = Scene.Wire(new GameObject("ScoresHUD").AddComponent<ScoresHUD>(),
			("frameScorePrefab", FramePrefab("Hud/Frame", 2)), ("frameScoreLastPrefab", FramePrefab("Hud/LastFrame", 3)),
			("frameNumberPrefab", NumberPrefab("Hud/Number")), ("frameNumberLastPrefab", NumberPrefab("Hud/LastNumber")),
			("myTotalScore", Scene.Text(null)), ("opponentTotalScore", Scene.Text(null)),
			("myFrames", Node()), ("opponentFrames", Node(Node())), ("frameNumbersParent", Node()),
			("framePlayerInfoUI", PlayerInfo()), ("frameOpponentInfoUI", PlayerInfo()));
		return gm.scoresHUD;
	}

	internal static T Get<T>(ScoresHUD hud, string field)
	{
		return (T)typeof(ScoresHUD).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hud);
	}

	// The texts of the visible entries of a row.
	internal static string Texts(ScoresHUD hud, string row)
	{
		List<string> texts = new List<string>();
		foreach (Transform entry in Get<Transform>(hud, row))
		{
			foreach (Text text in entry.GetComponentsInChildren<Text>())
			{
				texts.Add(text.text);
			}
		}
		return string.Join(",", texts);
	}

	[Fact]
	public void Hud_ShowsRecordedThrows_IndicatorFadesInAndAutoHides()
	{
		GameManager gm = Scene.Game();
		ScoresHUD hud = Hud(gm);
		List<Pin> pins = new List<Pin>();
		for (int i = 0; i < 10; i++)
		{
			pins.Add(Scene.Pin());
		}
		Scene.Play(gm);
		// The pins down after each ball: a strike, then 3 and 4 more of the same rack.
		foreach (int down in new[] { 10, 3, 7 })
		{
			for (int i = 0; i < down; i++)
			{
				pins[i].ApplyBallPower(new Vector3(0, 0, 1));
			}
			gm.CurrentState = GameManager.State.Throw_ShowTrowResults;
			gm.CurrentState = GameManager.State.Throw_HandleNextBall;
		}
		Assert.Equal("X,,17,3,4,24" + new string(',', 9), Texts(hud, "myFrames"));
		Assert.Equal("1,2,3,4,5", Texts(hud, "frameNumbersParent"));
		Assert.Equal(("Total: 24", "Total: 0"), (Get<Text>(hud, "myTotalScore").text, Get<Text>(hud, "opponentTotalScore").text));
		Assert.False(Get<Transform>(hud, "opponentFrames").parent.gameObject.activeSelf);
		// The device's player, signed in by UserDataManager.
		string name = UserDataManager.Instance.userData.name;
		Assert.False(string.IsNullOrEmpty(name));
		Assert.Equal(name, Get<PlayerInfoUI>(hud, "framePlayerInfoUI").playerName.text);

		ScoreIndicator indicator = new GameObject("Indicator").AddComponent<ScoreIndicator>();
		indicator.text = Scene.Text(indicator.transform);
		CanvasGroup group = indicator.gameObject.AddComponent<CanvasGroup>();
		group.alpha = 0f;
		indicator.hideable = Scene.Wire(indicator.gameObject.AddComponent<Hideable>(),
			("canvasGroup", group), ("autoHide", true), ("showTime", 0.5f), ("hideTime", 0.5f));
		indicator.Show("BOWLING_MASTER_STREAK");
		Assert.Equal("wins in a row", indicator.text.text);
		List<(float, bool)> seen = new List<(float, bool)>();
		for (int i = 0; i < 8; i++)
		{
			Host.RunFrame(0.25f);
			seen.Add((group.alpha, indicator.gameObject.activeSelf));
		}
		// Fades in over 0.5 s, stays shown for the auto-hide second, fades out and deactivates.
		Assert.Equal(new[] { (0.5f, true), (1f, true), (1f, true), (1f, true), (1f, true), (1f, true), (0.5f, true), (0f, false) }, seen);
	}

	[Theory]
	[InlineData(0, 0, 4)]
	[InlineData(4, 0, 4)]
	[InlineData(7, 3, 7)]
	[InlineData(9, 5, 9)]
	public void Hud_ShowsTheLastFramesUpToTheFurthestReached(int frame, int first, int last)
	{
		GameManager gm = Scene.Game();
		ScoresHUD hud = Hud(gm);
		Scene.Play(gm);
		for (int i = 0; i < 2 * frame; i++)
		{
			gm.CurrentGame.AddThrow(false, 1);
		}
		hud.RefreshScores();
		int index = 0;
		foreach (Transform entry in Get<Transform>(hud, "frameNumbersParent"))
		{
			Assert.Equal(index >= first && index <= last, entry.gameObject.activeSelf);
			index++;
		}
	}
}
