/*
 * Counts the baking kitchen's sales in the current scene.
 */
using WIUtils;

namespace Baking.Checkout
{
    public class BakingStatisticCounter : TemporalSingleton<BakingStatisticCounter>
    {
        public BakingStatisticData Data { get; } = new BakingStatisticData();
    }
}
