/*
 * Builds and updates the two-row bowling scoreboard. Init creates one score cell per frame for
 * each player and one frame-number label per frame, with a separate prefab for the last frame.
 * These go into three lists indexed by frame number. The refresh methods ask each cell to redraw
 * and recompute the totals through GetFrameScores. HideExtraScores hides and shows by index across
 * all three lists, so Init must run before any refresh.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoresHUD : MonoBehaviour
{
	[SerializeField]
	private Hideable hideable;

	[SerializeField]
	private GameObject frameScorePrefab;

	[SerializeField]
	private GameObject frameScoreLastPrefab;

	[SerializeField]
	private GameObject frameNumberPrefab;

	[SerializeField]
	private GameObject frameNumberLastPrefab;

	[SerializeField]
	private Text myTotalScore;

	[SerializeField]
	private Text opponentTotalScore;

	[SerializeField]
	private Transform myFrames;

	[SerializeField]
	private Transform opponentFrames;

	[SerializeField]
	private Transform frameNumbersParent;

	[SerializeField]
	private PlayerInfoUI framePlayerInfoUI;

	[SerializeField]
	private PlayerInfoUI frameOpponentInfoUI;

	/// <summary>
	/// These three lists are read in parallel by frame index, and HideExtraScores assumes they have
	/// the same length.
	/// </summary>
	private List<FrameScoreHUD> myFrameScores = new List<FrameScoreHUD>();
	private List<FrameScoreHUD> opponentFrameScores = new List<FrameScoreHUD>();
	private List<FrameNumberHUD> frameNumbers = new List<FrameNumberHUD>();

	public void Init()
	{
		this.myFrameScores.Clear();
		this.opponentFrameScores.Clear();

		// In single player only the opponent row and its info are hidden. Its cells are still
		// created, so the index-based hiding below still finds an entry for each frame.
		if (GameManager.Instance.SinglePlayer)
		{
			this.opponentFrames.parent.gameObject.SetActive(false);
			this.frameOpponentInfoUI.gameObject.SetActive(false);
		}

		int framesCount = Singleton<PhotonManager>.Instance.CurrentMap.framesCount;
		for (int i = 0; i < framesCount; i++)
		{
			GameObject frameScoreObject;
			// Only the final index uses the last-frame prefab; with 10 frames, indices 0–8 are
			// regular and 9 is the last.
			if (i < framesCount - 1)
			{
				frameScoreObject = UnityEngine.Object.Instantiate<GameObject>(this.frameScorePrefab);
			}
			else
			{
				frameScoreObject = UnityEngine.Object.Instantiate<GameObject>(this.frameScoreLastPrefab);
			}

			// Passing false keeps the prefab's local layout values instead of preserving its world
			// position under the new parent.
			frameScoreObject.transform.SetParent(this.myFrames, false);
			FrameScoreHUD frameScore = frameScoreObject.GetComponent<FrameScoreHUD>();
			// The second argument is true for this player's row and false for the opponent's row
			// below.
			frameScore.Init(i, true);
			this.myFrameScores.Add(frameScore);
		}

		for (int j = 0; j < framesCount; j++)
		{
			GameObject frameScoreObject;
			if (j < framesCount - 1)
			{
				frameScoreObject = UnityEngine.Object.Instantiate<GameObject>(this.frameScorePrefab);
			}
			else
			{
				frameScoreObject = UnityEngine.Object.Instantiate<GameObject>(this.frameScoreLastPrefab);
			}

			frameScoreObject.transform.SetParent(this.opponentFrames, false);
			FrameScoreHUD frameScore = frameScoreObject.GetComponent<FrameScoreHUD>();
			frameScore.Init(j, false);
			this.opponentFrameScores.Add(frameScore);
		}

		for (int k = 0; k < framesCount; k++)
		{
			GameObject frameNumberObject;
			if (k < framesCount - 1)
			{
				frameNumberObject = UnityEngine.Object.Instantiate<GameObject>(this.frameNumberPrefab);
			}
			else
			{
				frameNumberObject = UnityEngine.Object.Instantiate<GameObject>(this.frameNumberLastPrefab);
			}

			frameNumberObject.transform.SetParent(this.frameNumbersParent, false);
			FrameNumberHUD frameNumber = frameNumberObject.GetComponent<FrameNumberHUD>();
			frameNumber.Init(k);
			this.frameNumbers.Add(frameNumber);
		}

		this.RefreshMyTotalScore();
		this.RefreshOpponentTotalScore();
		this.HideExtraScores();

		this.framePlayerInfoUI.UpdateData(Singleton<UserDataManager>.Instance.userData, null);
		this.frameOpponentInfoUI.UpdateData(Singleton<PhotonManager>.Instance.CurrentOpponentData, null);
	}

	public void ShowScores(bool show, bool forceAutoHide = false)
	{
		if (show)
		{
			this.hideable.Show();

			if (forceAutoHide)
			{
				// The hide is scheduled with DOTween after the hideable's own auto-hide time, and
				// nothing here cancels it.
				DOVirtual.DelayedCall(this.hideable.GetAutoHideTime(), delegate ()
				{
					this.hideable.Hide();
				});
			}

		}
		else
		{
			this.hideable.Hide();
		}
	}

	public void RefreshScores()
	{
		// Both rows are redrawn before the visible window is recomputed, so newly reached frames
		// appear already filled.
		this.RefreshMineScores();
		this.RefreshOpponentScores();
		this.HideExtraScores();
	}

	public void RefreshMineScores()
	{
		int num = Mathf.Max(GameManager.Instance.CurrentGame.Frame, GameManager.Instance.CurrentGame.OpponentFrame);
		for (int i = 0; i < this.myFrameScores.Count; i++)
		{
			this.myFrameScores[i].Refresh();
		}

		this.RefreshMyTotalScore();
	}

	public void RefreshOpponentScores()
	{
		for (int i = 0; i < this.opponentFrameScores.Count; i++)
		{
			this.opponentFrameScores[i].Refresh();
		}

		this.RefreshOpponentTotalScore();
	}

	private void RefreshMyTotalScore()
	{
		// The localized template receives the total as {0}, computed from this player's scores
		// over all frames of the current map.
		this.myTotalScore.text = string.Format(Localization.Localize("IN_GAME_SCORES_TOTAL"), new object[]
		{
			GameManager.Instance.CurrentGame.GetFrameScores(true, Singleton<PhotonManager>.Instance.CurrentMap.framesCount, null).ToString()
		});
	}

	/// <summary>
	/// Shows a window of sLastScoresToDisplay frames ending at the furthest frame either player has
	/// reached, and hides the rest. With L = 5: furthestFrame = 7 shows frames 3–7, and furthestFrame = 2 shows frames
	/// 0–4, because early frames stay visible until furthestFrame passes L - 1.
	/// </summary>
	public void HideExtraScores()
	{
		int furthestFrame = Mathf.Max(GameManager.Instance.CurrentGame.Frame, GameManager.Instance.CurrentGame.OpponentFrame);
		for (int i = 0; i < myFrameScores.Count; i++)
		{
			// With L = 5 and furthestFrame = 7, frame 8 fails here because 8 > 7 and 8 > 4. Frame
			// 2 fails the next test because 2 < 7 - 5 + 1 = 3. Frames 3–7 stay visible.
			if (i > furthestFrame && i > GlobalConst.sLastScoresToDisplay - 1)
			{
				myFrameScores[i].gameObject.SetActive(false);
				opponentFrameScores[i].gameObject.SetActive(false);
				frameNumbers[i].gameObject.SetActive(false);
			}
			else if (i < furthestFrame - GlobalConst.sLastScoresToDisplay + 1)
			{
				myFrameScores[i].gameObject.SetActive(false);
				opponentFrameScores[i].gameObject.SetActive(false);
				frameNumbers[i].gameObject.SetActive(false);
			}
			else
			{
				myFrameScores[i].gameObject.SetActive(true);
				opponentFrameScores[i].gameObject.SetActive(true);
				frameNumbers[i].gameObject.SetActive(true);
			}
		}
	}

	private void RefreshOpponentTotalScore()
	{
		this.opponentTotalScore.text = string.Format(Localization.Localize("IN_GAME_SCORES_TOTAL"), new object[]
		{
			GameManager.Instance.CurrentGame.GetFrameScores(false, Singleton<PhotonManager>.Instance.CurrentMap.framesCount, null).ToString()
		});
	}

	/// <summary>
	/// Redraws one cell without updating the total. The index must be below the frame count or the
	/// list access throws.
	/// </summary>
	public void RefreshSpecific(bool mine, int index)
	{
		if (mine)
		{
			this.myFrameScores[index].Refresh();
		}
		else
		{
			this.opponentFrameScores[index].Refresh();
		}
	}

}
