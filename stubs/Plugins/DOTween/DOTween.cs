/*
 * Stand-in for the DOTween plug-in: a tween moves a value linearly from where it is when the tween
 * starts to its end value over its duration, advanced each frame by a hidden updater object of the
 * stand-in engine's loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class Tween
	{
		internal Func<float> getter;
		internal Action<float> setter;
		internal float startValue, endValue, duration, elapsed;
		internal bool started;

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
			return t >= 1f;
		}
	}

	public class Tweener : Tween { }

	public static class ShortcutExtensions
	{
		public static Tweener DOIntensity(this Light target, float endValue, float duration)
		{
			return TweenRunner.Add(new Tweener { getter = () => target.intensity, setter = value => target.intensity = value, endValue = endValue, duration = duration });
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

		private void Update()
		{
			tweens.RemoveAll(tween => tween.Advance(Time.deltaTime));
		}
	}
}
