/*
 * Stand-in for the DOTween plug-in: a tween moves a value linearly from where it is when the tween
 * starts to its end value over its duration, advanced each frame by a hidden updater object of the
 * stand-in engine's loop, and then calls its completion callback (vectors move along the same
 * linear step). A sequence plays its appended tweens one after another. Killing a target's tweens
 * drops them where they are; killing a tween with complete first moves it to its end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class Tween
	{
		internal object target;
		internal Func<float> getter;
		internal Action<float> setter;
		internal float startValue, endValue, duration, elapsed;
		internal bool started;
		internal TweenCallback onComplete;

		/// <summary>
		/// Moves the tween on by dt seconds; true once it has reached its end.
		/// </summary>
		internal virtual bool Advance(float dt)
		{
			if (!started)
			{
				started = true;
				startValue = getter();
			}
			elapsed += dt;
			float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
			setter(Mathf.Lerp(startValue, endValue, t));
			if (t >= 1f)
				onComplete?.Invoke();
			return t >= 1f;
		}
	}

	public class Tweener : Tween { }

	public class Sequence : Tween
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		internal override bool Advance(float dt)
		{
			while (tweens.Count > 0 && tweens[0].Advance(dt))
			{
				tweens.RemoveAt(0);
				dt = 0f;
			}
			if (tweens.Count == 0)
				onComplete?.Invoke();
			return tweens.Count == 0;
		}
	}

	public delegate void TweenCallback();

	public static class DOTween
	{
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return TweenRunner.Add(new Tweener { getter = getter, setter = setter, endValue = endValue, duration = duration });
		}

		public static Sequence Sequence()
		{
			return TweenRunner.Add(new Sequence());
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}

		public static Sequence Append(this Sequence sequence, Tween tween)
		{
			TweenRunner.Remove(tween);
			sequence.tweens.Add(tween);
			return sequence;
		}
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween tween, bool complete = false)
		{
			if (tween == null)
				return;
			if (complete)
				tween.Advance(float.MaxValue);
			TweenRunner.Remove(tween);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOIntensity(this Light target, float endValue, float duration)
		{
			return TweenRunner.Add(new Tweener { target = target, getter = () => target.intensity, setter = value => target.intensity = value, endValue = endValue, duration = duration });
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.localPosition;
			return Along(target, duration, t => target.localPosition = Vector3.Lerp(start, endValue, t), () => start = target.localPosition);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.localEulerAngles;
			return Along(target, duration, t => target.localEulerAngles = Vector3.Lerp(start, endValue, t), () => start = target.localEulerAngles);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			Vector2 start = target.sizeDelta;
			return Along(target, duration, t => target.sizeDelta = Vector2.Lerp(start, endValue, t), () => start = target.sizeDelta);
		}

		/// <summary>
		/// A tween of the step from 0 to 1; the start value is taken again when the tween starts.
		/// </summary>
		private static Tweener Along(Component target, float duration, Action<float> apply, Action takeStart)
		{
			return TweenRunner.Add(new Tweener { target = target, getter = () => { takeStart(); return 0f; }, setter = apply, endValue = 1f, duration = duration });
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return TweenRunner.Kill(target);
		}
	}

	internal class TweenRunner : MonoBehaviour
	{
		private static TweenRunner instance;
		private readonly List<Tween> tweens = new List<Tween>();

		internal static T Add<T>(T tween) where T : Tween
		{
			if (instance == null)
				instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
			instance.tweens.Add(tween);
			return tween;
		}

		internal static int Kill(object target)
		{
			return instance == null ? 0 : instance.tweens.RemoveAll(tween => tween.target == target);
		}

		internal static void Remove(Tween tween)
		{
			if (instance != null)
				instance.tweens.Remove(tween);
		}

		private void Update()
		{
			tweens.RemoveAll(tween => tween.Advance(Time.deltaTime));
		}
	}
}
