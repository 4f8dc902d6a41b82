/*
 * Easing and formatting helpers for the game's interface.
 */
using UnityEngine;

namespace CS.GUI
{
    public static class PresentationUtils
    {
        /// <summary>
        /// Eases t from 0 to 1: the range between marginStart and 1 - marginEnd is stretched to
        /// 0..1 and clamped, then shaped by a quarter sine raised to the given power.
        /// </summary>
        public static float SinPow01WithMargins(float t, float power, float marginStart, float marginEnd)
        {
            float stretched = Mathf.Clamp01((t - marginStart) / (1f - marginStart - marginEnd));
            return Mathf.Pow(Mathf.Sin(stretched * Mathf.PI * 0.5f), power);
        }
    }
}
