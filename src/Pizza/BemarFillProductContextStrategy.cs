/*
 * Fills a tray from an unlimited stock source: one take of the source's product goes in whole,
 * when BemarFillProductStrategyContextCheck allows it.
 */
namespace Pizza
{
    public class BemarFillProductContextStrategy : ContextStrategy
    {
        public override bool CanExecute(ContextObjectData src, ContextObjectData dst)
        {
            return src?.GetComponent<InfiniteProduct>() != null && dst?.GetComponent<BemarBase>() != null
                && BemarFillProductStrategyContextCheck.CheckStrategyContextObjects(src, dst);
        }

        public override void Execute(ContextObjectData src, ContextObjectData dst)
        {
            var infiniteProduct = src.GetComponent<InfiniteProduct>();
            dst.GetComponent<BemarBase>().BemarContains.TryAddIngredient(infiniteProduct.ID, infiniteProduct.stats.quantity, BemarInsidesType.Whole, BemarContainsComponent.AddType.ByHand);
        }
    }
}
