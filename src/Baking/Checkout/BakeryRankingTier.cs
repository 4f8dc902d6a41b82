/*
 * A tier of the bakery's ranking that the player reaches with like points.
 */
namespace Baking.Checkout
{
    public class BakeryRankingTier
    {
    }
}
