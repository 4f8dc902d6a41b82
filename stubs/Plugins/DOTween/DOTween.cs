/*
 * Stand-in for the DOTween plug-in: a tween moves a value linearly from where it is when the tween
 * starts to its end value over its duration, advanced each frame by a hidden updater object of the
 * stand-in engine's loop, and then calls its completion callback. Killing a target's tweens drops
 * them where they are.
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
		internal bool Advance(float dt)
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

	public delegate void TweenCallback();

	public static class DOTween
	{
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return TweenRunner.Add(new Tweener { getter = getter, setter = setter, endValue = endValue, duration = duration });
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOIntensity(this Light target, float endValue, float duration)
		{
			return TweenRunner.Add(new Tweener { target = target, getter = () => target.intensity, setter = value => target.intensity = value, endValue = endValue, duration = duration });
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

		private void Update()
		{
			tweens.RemoveAll(tween => tween.Advance(Time.deltaTime));
		}
	}
}
