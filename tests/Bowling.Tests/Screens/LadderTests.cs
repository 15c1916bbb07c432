/*
 * Drives the ladder card of the map-select screen and the save-streak panel through their public
 * handlers, then checks the texts, colors, scene changes and saved counters that result. Each test
 * wires the components by hand with the ScreenTest helpers and advances time with Frames so that
 * timed refreshes and slides can finish. The save-streak test takes one panel through its branches
 * in sequence, so each step depends on the free-start counter and inventory left by the step
 * before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvinia.Services;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Belvinia.Entities.Inventory;

public class LadderTests : ScreenTest
{
	/// <summary>
	/// Parents the card to MapSelectScreen.Instance, so a MapSelectScreen must already exist. The
	/// row built first is only a template: the rows later found under scrollContent come from it,
	/// one per defeated master.
	/// </summary>
	static LadderInfoUI Card()
	{
		GameObject row = Prefab("DefeatedMaster");
		LadderOpponentItemUI master = row.AddComponent<LadderOpponentItemUI>();
		master.opponentName = Ui<Text>(row.transform);
		master.score = Ui<Text>(row.transform);

		LadderInfoUI card = Ui<LadderInfoUI>(MapSelectScreen.Instance.transform);
		Transform t = card.transform;
		card.canvasGroup = t.gameObject.AddComponent<CanvasGroup>();
		card.name = Ui<Text>(t);
		card.portrait = Ui<Image>(t);
		card.banner = Ui<Image>(t);
		card.finishDate = Ui<Text>(t);
		card.topBar = Ui<Image>(t);
		card.locationFrame = Ui<Image>(t);
		card.scrollContent = Ui<Transform>(t);
		card.crownsAmount = Ui<Text>(t);
		card.scoreAverage = Ui<Text>(t);
		card.mastersDefeated = Ui<Text>(t);
		card.defeatedMasterPrefab = row.transform;
		return card;
	}

	[Fact]
	public void LadderCard_ShowsConfigCrownsAverageMastersAndTimeLeft_LoadsLadderAndLeaderboard()
	{
		// Fixes the backend clock and the player's crowns and BM scores before the card reads them
		// in SetData.
		Backend.Time = new DateTime(2029, 12, 29, 18, 52, 30);
		Users.userData.crowns = 1234;
		Users.userData.BMScores = new List<int> { 150, 201 };
		MapSelectScreen map = new GameObject("MapSelect").AddComponent<MapSelectScreen>();
		map.gameObject.AddComponent<SlideMaster>();
		map.defeatedMasters = new List<LadderOpponentData> { new LadderOpponentData { name = "Ann", score = 210 }, new LadderOpponentData { name = "Bob", score = 1180 } };
		SceneManager.LoadScene("MapSelect");
		LadderData ladder = new LadderData { id = "bowling_master", streak = 3 };
		// Card() comes after the MapSelectScreen above because it looks that screen up through its
		// Instance.
		LadderInfoUI card = Card();
		card.SetData(ladder, map);

		// Right after SetData the card's CanvasGroup is still fully transparent.
		Assert.Equal(0f, card.canvasGroup.alpha);
		// The title and both colors are the values expected for the id bowling_master; they are
		// not fields of the LadderData.
		Assert.Equal("Bowling Master", card.name.text);
		Assert.Equal(new Color(0.8f, 0.6f, 0.2f), card.topBar.color);
		Assert.Equal(new Color(0.2f, 0.4f, 0.8f), card.locationFrame.color);
		// Crowns 1234 gain a group separator. The average (150 + 201) / 2 = 175.5 is expected as
		// 175, so the fraction is dropped. The 2 is the length of defeatedMasters.
		Assert.Equal(new[] { "1,234", "175", "2" }, new[] { card.crownsAmount, card.scoreAverage, card.mastersDefeated }.Select(x => x.text));
		// One row per defeated master in list order, with scores grouped the same way: 1180
		// becomes 1,180.
		Assert.Equal(new[] { "Ann 210", "Bob 1,180" }, card.scrollContent.GetComponentsInChildren<LadderOpponentItemUI>().Select(m => m.opponentName.text + " " + m.score.text));
		Assert.Equal("Ends in 2d 5h 7m", card.finishDate.text);
		// Blanking the text shows when the card rewrites it. Nothing happens over 29 seconds of
		// frames, and the same text is back after 2 more, so the refresh comes after roughly 29 to
		// 31 seconds.
		card.finishDate.text = null;
		Frames(29f);
		Assert.Null(card.finishDate.text);
		Frames(2f);
		Assert.Equal("Ends in 2d 5h 7m", card.finishDate.text);

		// Sets the static LeaderboardScreen.TypeToOpen before switching scenes; the previous-scene
		// stack then returns to MapSelect.
		card.OnShowLeaderboard();
		Assert.Equal(LeaderboardScreen.LeaderboardType.BowlingMaster, LeaderboardScreen.TypeToOpen);
		Assert.Equal(GlobalConst.sLeaderboards, SceneManager.GetActiveScene().name);
		SceneManagerController.Instance.LoadPreviousScene();
		Assert.Equal("MapSelect", SceneManager.GetActiveScene().name);

		// Loading the ladder first starts the map's slide. After half a second of frames,
		// LadderScreen holds this same LadderData instance and the ladder scene is active.
		card.LoadLadder();
		Assert.True(map.sliding);
		Frames(0.5f);
		Assert.Same(ladder, LadderScreen.currentLadder);
		Assert.Equal(GlobalConst.sLadder, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SaveStreak_ShowsStreakAndCost_RiskContinues_FreshStartsPaidWithExactlyEnoughOrFree()
	{
		// The popups must exist before the panel uses them, because the paid start reports
		// shortages and failures through the message and loading popups.
		PopupManager popups = Popups();
		SaveStreakInfoUI panel = new GameObject("SaveStreak").AddComponent<SaveStreakInfoUI>();
		panel.streak = Ui<Text>(panel.transform);
		panel.freshStart = Ui<Text>(panel.transform);
		panel.image = Ui<Image>(panel.transform);
		panel.payedStart = Off(panel.transform);
		panel.freeStart = Off(panel.transform);
		// Streak 4 and the price 20 go into the texts; 20 is also the hard currency that the paid
		// start later spends exactly.
		panel.InitData(new LadderData { id = "bowling_master", streak = 4 });
		Assert.Equal("4 wins in a row", panel.streak.text);
		Assert.Equal("Fresh start for 20", panel.freshStart.text);

		// With a free-start counter of 1 the paid button shows; with 0 the free one shows instead,
		// as the end of the test checks.
		Users.userData.BMFreeStartCounter = 1;
		panel.UpdateActive();
		Assert.True(panel.payedStart.activeSelf);
		Assert.False(panel.freeStart.activeSelf);
		// Risk keeps the run going: the game moves on to the next ball and the panel hides.
		panel.OnRiskButton();
		Assert.Equal(GameManager.State.Throw_HandleNextBall, GameManager.Instance.CurrentState);
		Assert.False(panel.gameObject.activeSelf);

		// With no hard currency held, only a message popup appears and the counter is unchanged.
		panel.OnPaidFreshStartButton();
		Assert.True(popups.messagePopup.activeSelf);
		Assert.Equal(1, Users.userData.BMFreeStartCounter);

		popups.OnOkButton();
		Users.inventory.items["hard"] = 20; // spent elsewhere: the backend holds none
		// The backend refuses the spend, so the loading popup is closed again, Connection failed
		// is shown and the counter stays 1.
		panel.OnPaidFreshStartButton();
		Assert.False(popups.loadingPopup.activeSelf);
		Assert.Equal("Connection failed", popups.messageTitle.text);
		Assert.Equal(1, Users.userData.BMFreeStartCounter);
		// Zeroed again so that the grant below brings the local and backend amounts both to
		// exactly 20.
		Users.inventory.items["hard"] = 0;

		Do((c, e) => Users.inventory.AddItem(new ItemsCollection { { "hard", 20 } }, "test", c, e));
		// 20 − 20 leaves 0 hard currency, so an equal balance is enough. The counter goes from 1
		// to 2 and gameplay loads.
		panel.OnPaidFreshStartButton();
		Assert.Equal(0u, Users.inventory.hardCurrency);
		Assert.Equal(2, Users.userData.BMFreeStartCounter);
		Assert.Equal(GlobalConst.sGameplaySceneName, SceneManager.GetActiveScene().name);

		Users.userData.BMFreeStartCounter = 0;
		// Counter 0 switches the panel to the free start. Pressed from the Aftermath scene, it
		// raises the counter to 1 and loads gameplay.
		panel.InitData(new LadderData { id = "bowling_master", streak = 4 });
		panel.UpdateActive();
		Assert.False(panel.payedStart.activeSelf);
		Assert.True(panel.freeStart.activeSelf);
		SceneManager.LoadScene("Aftermath");
		panel.OnFreeFreshStartButton();
		Assert.Equal(1, Users.userData.BMFreeStartCounter);
		Assert.Equal(GlobalConst.sGameplaySceneName, SceneManager.GetActiveScene().name);
	}
}
