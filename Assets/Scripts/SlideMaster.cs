using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides a screen in (its height grows from nothing) and out, then calls back.
/// </summary>
public class SlideMaster : MonoBehaviour
{
	private const float slideDuration = 0.3f;

	public void SlideIn(Action onFinished)
	{
		transform.localScale = new Vector3(transform.localScale.x, 0f, transform.localScale.z);
		Slide(1f, onFinished);
	}

	public void SlideOut(Action onFinished)
	{
		Slide(0f, onFinished);
	}

	private void Slide(float scaleY, Action onFinished)
	{
		transform.DOScaleY(scaleY, slideDuration).SetEase(Ease.InOutSine).OnComplete(delegate
		{
			onFinished();
		});
	}
}
