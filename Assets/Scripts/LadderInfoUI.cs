/*
 * Fills a ladder card on the map-select screen. SetData loads the ladder's config for the name,
 * portrait, banner and colors, and fills the back side with crowns, average score and one row per
 * defeated master. It then starts a coroutine that refreshes the countdown every 30 seconds.
 * LoadLadder slides the map screen out and only then stores the ladder in
 * LadderScreen.currentLadder and loads the ladder scene. OnShowLeaderboard opens the leaderboard
 * at the BowlingMaster type and records the current scene to return to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LadderInfoUI : LevelCardItem
{
    public Text name;
    public Image portrait;
    public Image banner;
    public Text finishDate;
    public Image topBar;
    public Image locationFrame;
    public Button playArea;
    [Header("Back Settings")]
    public Transform scrollContent;
    public Text crownsAmount;
    public Text scoreAverage;
    public Text mastersDefeated;
    public Transform defeatedMasterPrefab;

    private const int updateInterval = 30;
    private LadderData ladder;
    private LadderConfigData config;

    public void SetData(LadderData ladder, MapSelectScreen mapSelectScreen)
    {
        canvasGroup.alpha = 0f;

        this.ladder = ladder;
        // Lookup is by the ladder's id, and config is kept for the countdown's end date.
        config = Singleton<UserDataManager>.Instance.config.ladderConfig.GetLadderById(ladder.id);
        this.name.text = Localization.Localize(config.name, new object[0]);

        // The path joins the config's resource folder with the file name. A missing sprite leaves
        // the prefab's image.
        Sprite portraitResource = Resources.Load<Sprite>(config.resources + config.portrait);
        if (portraitResource != null)
        {
            portrait.sprite = portraitResource;
        }

        Sprite bannerResource = Resources.Load<Sprite>(config.resources + config.banner);
        if (bannerResource != null)
        {
            banner.sprite = bannerResource;
        }

        // The config's color components are cast to float, and this Color constructor sets alpha
        // to 1.
        topBar.color = new Color((float)config.barColor.r, (float)config.barColor.g, (float)config.barColor.b);
        locationFrame.color = new Color((float)config.frameColor.r, (float)config.frameColor.g, (float)config.frameColor.b);
        
        crownsAmount.text = Singleton<UserDataManager>.Instance.userData.crowns.ToString("N0");
        scoreAverage.text = Singleton<UserDataManager>.Instance.GetBowlingMasterAverage().ToString("N0");

        // With no defeated-master list, no rows are spawned and the count reads "0".
        if (mapSelectScreen.defeatedMasters != null)
        {
            for (int i = 0; i < mapSelectScreen.defeatedMasters.Count; i++)
            {
                Transform master = UnityEngine.Object.Instantiate(defeatedMasterPrefab);
                master.SetParent(scrollContent);
                master.localScale = Vector3.one;
                master.GetComponent<LadderOpponentItemUI>().InitDefeatedData(ladder, mapSelectScreen.defeatedMasters[i]);
            }
            mastersDefeated.text = mapSelectScreen.defeatedMasters.Count.ToString("N0");
        }
        else
        {
            mastersDefeated.text = "0";
        }

        StartCoroutine(UpdateRemainingTime());
    }

    public void LoadLadder()
    {
        // The sliding flag is set before the slide-out begins.
        MapSelectScreen.Instance.sliding = true;
        MapSelectScreen.Instance.gameObject.GetComponent<SlideMaster>().SlideOut(delegate
        {
            // The static field is set before the scene loads, so the ladder scene can read which
            // ladder to open.
            LadderScreen.currentLadder = ladder;
            UnityEngine.SceneManagement.SceneManager.LoadScene(GlobalConst.sLadder);
        });
    }

    public void OnShowLeaderboard()
    {
        SoundManager.Instance.PlaySound(SoundManager.ESound.ButtonTap, 1f);
        LeaderboardScreen.TypeToOpen = LeaderboardScreen.LeaderboardType.BowlingMaster;
        Singleton<SceneManagerController>.Instance.LoadSceneAndSavePrevious(GlobalConst.sLeaderboards);
    }

    private IEnumerator UpdateRemainingTime()
    {
        while (true)
        {
            // Example: 2 days, 5 hours and 30 minutes left gives "2d 5h 30m" inside the localized
            // template. TotalDays is truncated, and the inner format skips index 0, so days, hours
            // and minutes fill {1} to {3}.
            TimeSpan remainingTime = config.endDate - Singleton<UserDataManager>.Instance.GetCurrentTime();
            finishDate.text = string.Format(Localization.Localize("MATCH_INFO_ENDS_IN", new object[0]), string.Format("{1}d {2}h {3}m", Localization.Localize("MATCH_INFO_ENDS_IN", new object[0]), (int)remainingTime.TotalDays, remainingTime.Hours, remainingTime.Minutes));
            // The loop has no exit of its own and runs until Unity stops the coroutine when the
            // object is disabled or destroyed, so the minutes shown can lag by up to 30 seconds.
            yield return new WaitForSeconds(updateInterval);
        }
    }
}
