/*
 * Slide records the start, target and callback; Update then moves the RectTransform in a straight
 * line each frame, stops at the target, calls back once and, after a slide in with AutoSlideOut,
 * slides back out.
 */
using System;
using UnityEngine;

/// <summary>
/// Slides its RectTransform between hiddenPosition and shownPosition over slideTime seconds. With
/// AutoSlideOut it slides out again by itself once it is in.
/// </summary>
public class Slidable : MonoBehaviour
{
	public bool AutoSlideOut;
	public Vector2 shownPosition;
	public Vector2 hiddenPosition;
	public float slideTime = 0.5f;

	private Vector2 from;
	private Vector2 to;
	private float elapsed;
	private bool sliding;
	private bool slidingIn;
	private Action finished;

	public void SlideIn(Action onFinished)
	{
		Slide(shownPosition, true, onFinished);
	}

	public void SlideOut(Action onFinished)
	{
		Slide(hiddenPosition, false, onFinished);
	}

	private void Slide(Vector2 target, bool slideIn, Action onFinished)
	{
		// Starting from the current position lets a new slide take over mid-way; the previous
		// callback is dropped.
		from = ((RectTransform)transform).anchoredPosition;
		to = target;
		elapsed = 0f;
		sliding = true;
		slidingIn = slideIn;
		finished = onFinished;
	}

	void Update()
	{
		if (!sliding)
		{
			return;
		}
		elapsed += Time.deltaTime;
		// With slideTime 0.5 and elapsed 0.6, t clamps to 1, landing exactly on the target.
		float t = Mathf.Clamp01(elapsed / slideTime);
		((RectTransform)transform).anchoredPosition = new Vector2(Mathf.Lerp(from.x, to.x, t), Mathf.Lerp(from.y, to.y, t));
		if (t < 1f)
		{
			return;
		}
		sliding = false;
		Action onFinished = finished;
		finished = null;
		if (onFinished != null)
		{
			onFinished();
		}
		if (slidingIn && AutoSlideOut)
		{
			SlideOut(null);
		}
	}
}
