/*
 * Decides whether dragging from an unlimited stock source onto a tray may fill it. The check
 * applies only when the target is a tray and the source is an InfiniteProduct.
 */
namespace Pizza
{
    public class BemarFillProductStrategyContextCheck
    {
        public static bool CheckStrategyContextObjects(ContextObjectData srcObjectData, ContextObjectData dstObjectData)
        {
            var bemar = dstObjectData?.GetComponent<BemarBase>();
            var infiniteProduct = srcObjectData?.GetComponent<InfiniteProduct>();
            // Any other pair of objects is left to other checks, so this one lets it through.
            if (bemar == null || infiniteProduct == null)
                return true;
            
            if (bemar.BemarContains.IsFull && infiniteProduct != null)
                return false;

            // A stock source with nothing left cannot fill.
            if (infiniteProduct.Quantity <= 0)
                return false;
            
            if (bemar.IsFull) return false;
            // A tilted tray cannot be filled, matching the rule for dropping held parts.
            if (!bemar.IsPositionedProperly) return false;

            // The product must be configured as a whole ingredient and must fit alongside what the
            // tray already holds.
            return bemar.BemarContains.CanAddProduct(infiniteProduct.ID, infiniteProduct.stats.quantity, BemarInsidesType.Whole);
        }
    }
}
