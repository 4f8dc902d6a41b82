/*
 * The dough dispenser: filled with raw dough, it produces cakes.
 */
namespace Baking
{
    public class BakingDoughDispenser : MovableTool
    {
        public int doughCount;
        public int capacity = 1;

        public bool IsFull => doughCount >= capacity;

        public bool CanProduceCake()
        {
            return doughCount > 0;
        }
    }
}
