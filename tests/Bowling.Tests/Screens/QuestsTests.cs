/*
 * Checks the in-game quest list: which assigned quests become rows, how clicks tween the panel
 * open and shut, and how a row reacts once its quest reaches its threshold. The list is wired by
 * hand from a row template with given sizes, and Frames lets each tween finish before the sizes
 * are read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestsTests : ScreenTest
{
	static IngameQuestsList List()
	{
		GameObject row = Prefab("IngameQuest");
		IngameQuestUI quest = row.AddComponent<IngameQuestUI>();
		quest.description = Ui<Text>(row.transform);
		quest.progress = Ui<Text>(row.transform);
		quest.check = Ui<Toggle>(row.transform);
		// The check starts flattened to height 0; reaching the goal grows it to 1.
		quest.check.transform.localScale = new Vector3(1f, 0f, 1f);

		IngameQuestsList list = new GameObject("Quests").AddComponent<IngameQuestsList>();
		list.background = Ui<RectTransform>(list.transform);
		list.background.sizeDelta = new Vector2(200f, 60f);
		list.arrow = Ui<RectTransform>(list.transform);
		RectTransform content = Ui<RectTransform>(list.transform);
		content.sizeDelta = new Vector2(300f, 200f);
		// The content's size and 0.5 scale are part of the layout behind the opened background
		// size checked later.
		content.localScale = new Vector3(0.5f, 0.5f, 1f);
		list.questList = content;
		list.questItem = row.transform;
		return list;
	}

	[Fact]
	public void QuestList_ListsUnclaimedQuests_OpensAndClosesByTween_ReachedGoalChecksOnce()
	{
		List<Quest> quests = Users.userData.assignedQuests = new List<Quest>
		{
			new Quest { goal = "QUEST_STRIKES", CurrentProgress = 1, Treshold = 3 },
			new Quest { goal = "QUEST_WINS", Treshold = 2, RewardClaimed = true },
			new Quest { goal = "QUEST_WINS", CurrentProgress = 1, Treshold = 2 }
		};
		IngameQuestsList list = List();
		// One frame lets the list build its rows. The claimed quest is skipped, so rows[1] belongs
		// to quests[2].
		Host.RunFrame();
		IngameQuestUI[] rows = list.questList.GetComponentsInChildren<IngameQuestUI>();
		Assert.Equal(new[] { "Throw 3 strikes 1/3", "Win 2 games 1/2" }, rows.Select(r => r.description.text + " " + r.progress.text));

		// The second click comes before any frame runs and does not undo the first. After a second
		// the panel is open at 230 by 192 with the arrow flipped, and a third click restores 200
		// by 60.
		list.OnMissionClick();
		list.OnMissionClick();
		Frames(1f);
		Assert.Equal(new Vector2(230f, 192f), list.background.sizeDelta);
		Assert.Equal(-1f, list.arrow.localScale.y);
		list.OnMissionClick();
		Frames(1f);
		Assert.Equal(new Vector2(200f, 60f), list.background.sizeDelta);
		Assert.Equal(1f, list.arrow.localScale.y);

		// At 2 of 2 the progress text flattens and the check grows.
		quests[2].CurrentProgress = 2;
		list.UpdateProgress();
		Frames(1f);
		Assert.Equal("2/2", rows[1].progress.text);
		Assert.Equal(0f, rows[1].progress.transform.localScale.y);
		Assert.Equal(1f, rows[1].check.transform.localScale.y);
		// Setting the check to 0.5 by hand and pushing progress past the threshold shows the
		// completion step runs once: the text stays 2/2 rather than 3/2 and the check keeps 0.5.
		rows[1].check.transform.localScale = new Vector3(1f, 0.5f, 1f);
		quests[2].CurrentProgress = 3;
		list.UpdateProgress();
		Frames(1f);
		Assert.Equal("2/2", rows[1].progress.text);
		Assert.Equal(0.5f, rows[1].check.transform.localScale.y);

		// With every reward claimed the new list has no rows and deactivates its own object.
		quests.ForEach(q => q.RewardClaimed = true);
		IngameQuestsList empty = List();
		Host.RunFrame();
		Assert.False(empty.gameObject.activeSelf);
	}
}
