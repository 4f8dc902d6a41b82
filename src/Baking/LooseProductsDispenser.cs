/*
 * Sells one loose product, as much as the player can pay for.
 */
namespace Baking
{
    public class LooseProductsDispenser : Clickable
    {
        public int LooseProductID;
        public float pricePerUnit = 1f;

        public float GetMaximumQuantityPlayerCanBuy()
        {
            return pricePerUnit > 0f ? PlayerStats.Me.Cash / pricePerUnit : float.MaxValue;
        }
    }
}
