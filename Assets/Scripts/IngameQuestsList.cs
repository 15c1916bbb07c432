/*
 * Runs the collapsible in-game quest panel. Start spawns a row for each assigned quest whose
 * reward is unclaimed and hides the whole panel when there is none. OnMissionClick toggles the
 * background between its initial size and a size that fits the list plus borders, flipping the
 * arrow as it goes. The loading flag ignores clicks during the 0.5 s tween. UpdateProgress
 * refreshes every row.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IngameQuestsList : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other code can reach the panel and call UpdateProgress.
    /// </summary>
    public static IngameQuestsList Instance = null;
    public RectTransform background;
    public RectTransform arrow;
    public Transform questList;
    public Transform questItem;

    private bool loading;
	private bool open;
	/// <summary>
	/// Captured in Start before any rows are added, and used as the collapsed size.
	/// </summary>
	private Vector2 initialSize;
	private const float bottomBorder = 32f;
	private const float horizontalBorder = 80f;
	private List<IngameQuestUI> ingameQuests;

    private void Awake()
    {
	    Instance = this;
    }

    private void Start()
    {
	    ingameQuests = new List<IngameQuestUI>();
	    int questCount = Singleton<UserDataManager>.Instance.userData.assignedQuests.Count;
	    this.initialSize = this.background.sizeDelta;
	    for (int i = 0; i < questCount; i++)
	    {
		    if (!Singleton<UserDataManager>.Instance.userData.assignedQuests[i].RewardClaimed)
		    {
			    Transform questRow = UnityEngine.Object.Instantiate<Transform>(this.questItem);
			    questRow.SetParent(this.questList.GetComponent<RectTransform>());
			    // The row copies the prefab's scale instead of inheriting a changed one from
			    // SetParent.
			    questRow.localScale = this.questItem.localScale;
			    questRow.GetComponent<IngameQuestUI>().InitData(Singleton<UserDataManager>.Instance.userData.assignedQuests[i]);
			    ingameQuests.Add(questRow.GetComponent<IngameQuestUI>());
		    }
	    }
	    if (ingameQuests.Count == 0)
	    {
		    base.gameObject.SetActive(false);
	    }
    }

    public void OnMissionClick()
	{
		if (loading)
		{
			return;
		}
		SoundManager.Instance.PlaySound(SoundManager.ESound.Swipe, 1f);
		if (open)
		{
			this.loading = true;
			this.open = false;
			this.background.DOSizeDelta(this.initialSize, 0.5f, false).SetEase(Ease.InOutSine).OnComplete(delegate
			{
				loading = false;
			});
			FlipArrow();
		}
		else
		{
			this.loading = true;
			this.open = true;
			Vector2 sizeDelta = this.questList.GetComponent<RectTransform>().sizeDelta;
			// Example: a list of 300 by 200 at scale 1 gives a width of 380 and a height of
			// initialSize.y + 232.
			sizeDelta.x = sizeDelta.x * this.questList.localScale.x + horizontalBorder;
			sizeDelta.y = sizeDelta.y * this.questList.localScale.y + bottomBorder;
			this.background.DOSizeDelta(new Vector2(sizeDelta.x, this.initialSize.y + sizeDelta.y), 0.5f, false).SetEase(Ease.InOutSine).OnComplete(delegate
			{
				loading = false;
			});
			FlipArrow();
		}
	}

    private void FlipArrow()
    {
	    // Negating the current Y scale flips the arrow, and every toggle negates it again.
	    this.arrow.DOScaleY(-this.arrow.localScale.y, 0.5f).SetEase(Ease.InOutSine);
    }

    public void UpdateProgress()
	{
		for (int i = 0; i < this.ingameQuests.Count; i++)
		{
			this.ingameQuests[i].UpdateData();
		}
	}
}
