// Stand-in for DOTween (DG.Tweening, not on NuGet): tweens of a Transform's scale.y and a
// RectTransform's sizeDelta, and delayed calls, advanced frame by frame by the host's player loop
// (UnityEngine.Host.RunFrame); eases, OnComplete, ids and DOTween.Kill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only these two eases exist here. A tween without SetEase runs with Linear, the enum's first
	/// value, while DOTween's default ease is OutQuad.
	/// </summary>
	public enum Ease
	{
		Linear,
		InOutSine
	}

	public abstract class Tween
	{
		internal object id;
		internal UnityEngine.Object target;
		internal float duration;
		internal double elapsed;
		internal Ease ease;
		internal bool started;
		internal bool killed;
		// Reads the start value when the tween starts; sets the value for an eased progress 0..1.
		internal Action begin;
		internal Action<float> apply;
		internal TweenCallback callback;
		internal TweenCallback onComplete;
	}

	public abstract class Tweener : Tween
	{
	}

	sealed class PlainTweener : Tweener
	{
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		// Kills the tweens whose id or target is targetOrId; with complete they first jump to
		// their end and call their callbacks. Returns how many were killed.
		public static int Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null)
			{
				return 0;
			}
			int count = 0;
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.killed || !(Equals(tween.id, targetOrId) || ReferenceEquals(tween.target, targetOrId)))
				{
					continue;
				}
				count++;
				if (complete)
				{
					Finish(tween);
				}
				else
				{
					tween.killed = true;
					tweens.Remove(tween);
				}
			}
			return count;
		}

		internal static Tweener Add(UnityEngine.Object target, float duration, Action begin, Action<float> apply, TweenCallback callback)
		{
			PlainTweener tween = new PlainTweener();
			tween.target = target;
			tween.duration = duration;
			tween.begin = begin;
			tween.apply = apply;
			tween.callback = callback;
			tweens.Add(tween);
			return tween;
		}

		internal static void Step(float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.killed)
				{
					continue;
				}
				if (!ReferenceEquals(tween.target, null) && !tween.target)
				{
					tween.killed = true;
					tweens.Remove(tween);
					continue;
				}
				Begin(tween);
				tween.elapsed += deltaTime;
				if (tween.elapsed >= tween.duration)
				{
					Finish(tween);
				}
				else if (tween.apply != null)
				{
					tween.apply(Evaluate(tween.ease, (float)(tween.elapsed / tween.duration)));
				}
			}
		}

		internal static void Clear()
		{
			tweens.Clear();
		}

		static void Begin(Tween tween)
		{
			if (!tween.started)
			{
				tween.started = true;
				if (tween.begin != null)
				{
					tween.begin();
				}
			}
		}

		static void Finish(Tween tween)
		{
			Begin(tween);
			tween.killed = true;
			tweens.Remove(tween);
			if (tween.apply != null)
			{
				tween.apply(1f);
			}
			if (tween.callback != null)
			{
				tween.callback();
			}
			if (tween.onComplete != null)
			{
				tween.onComplete();
			}
		}

		static float Evaluate(Ease ease, float t)
		{
			if (ease == Ease.InOutSine)
			{
				return (float)(-(Math.Cos(Math.PI * t) - 1.0) / 2.0);
			}
			return t;
		}
	}

	public static class DOVirtual
	{
		/// <summary>
		/// ignoreTimeScale is not read in this stub; in DOTween, true makes the delay run on
		/// unscaled time.
		/// </summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			return DOTween.Add(null, delay, null, null, callback);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return DOTween.Add(target, duration, delegate
			{
				from = target.localScale.y;
			}, delegate (float t)
			{
				Vector3 scale = target.localScale;
				scale.y = from + (endValue - from) * t;
				target.localScale = scale;
			}, null);
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			Vector2 from = new Vector2();
			return DOTween.Add(target, duration, delegate
			{
				from = target.sizeDelta;
			}, delegate (float t)
			{
				Vector2 size = new Vector2(from.x + (endValue.x - from.x) * t, from.y + (endValue.y - from.y) * t);
				if (snapping)
				{
					size = new Vector2((float)Math.Round(size.x), (float)Math.Round(size.y));
				}
				target.sizeDelta = size;
			}, null);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.id = id;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}
