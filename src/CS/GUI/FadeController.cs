/*
 * The kitchen interface's fade behind windows: fading in raises it to the given opacity, fading
 * out clears it, each over its duration in real time before calling back.
 */
using System;
using System.Collections;
using UnityEngine;

namespace CS.GUI
{
    public class FadeController
    {
        public float Opacity { get; private set; }

        public void FadeIn(Action onFaded, float duration, bool instant, Action onStarted, float opacity)
        {
            onStarted?.Invoke();
            Game.Coroutines.StartCoroutine(Fade(instant ? 0f : duration, opacity, onFaded));
        }

        public void FadeOut(float duration, Action onFaded)
        {
            Game.Coroutines.StartCoroutine(Fade(duration, 0f, onFaded));
        }

        private IEnumerator Fade(float duration, float opacity, Action onFaded)
        {
            yield return new WaitForSecondsRealtime(duration);
            Opacity = opacity;
            onFaded?.Invoke();
        }
    }
}
