/*
 * The decoration steps a cake (or its stack) has gone through, as flags.
 */
using System;

namespace Baking
{
    [Flags]
    public enum DecorationPhase
    {
        None = 0,
        Filling = 1,
        Frosting = 2,
        Stacking = 4,
        Topping = 8,
        WhippedCream = 16,
        AdditionalObjects = 32,
        OneLayer = Frosting,
        Decoration = AdditionalObjects
    }
}
