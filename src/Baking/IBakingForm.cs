/*
 * A baking form: the dough slots its cakes are baked in.
 */
using System.Collections.Generic;

namespace Baking
{
    public interface IBakingForm
    {
        IEnumerable<BakingFormDoughSlot> DoughSlots { get; }
    }
}
