/*
 * The highest decoration step set in a cake's decoration phase flags.
 */
using System;

namespace Baking
{
    public static class DecorationPhaseExtensions
    {
        public static DecorationPhase GetMaxFlag(this DecorationPhase phase)
        {
            var max = DecorationPhase.None;
            foreach (DecorationPhase flag in Enum.GetValues(typeof(DecorationPhase)))
                if (flag > max && phase.HasFlag(flag))
                    max = flag;
            return max;
        }
    }
}
