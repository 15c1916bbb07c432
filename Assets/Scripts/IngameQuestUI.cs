/*
 * Shows one quest row with its description and a "current/threshold" counter. Once progress
 * reaches the threshold, the counter collapses and then the checkmark expands, each over 0.25 s,
 * and completed latches so later updates are skipped.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IngameQuestUI : MonoBehaviour
{
	public Text description;
	public Text progress;
	public Toggle check;

	private Quest quest;
	private bool completed;

	public void InitData(Quest questItem)
	{
		quest = questItem;
		UpdateData();
	}

	public void UpdateData()
	{
		if (completed)
		{
			return;
		}
		description.text = quest.GetDescription();
		progress.text = string.Format("{0}/{1}", quest.CurrentProgress, quest.Treshold);
		if (quest.CurrentProgress >= quest.Treshold)
		{
			progress.transform.DOScaleY(0f, 0.25f).OnComplete(delegate
			{
				check.transform.DOScaleY(1f, 0.25f);
			});
			completed = true;
		}
	}
}
