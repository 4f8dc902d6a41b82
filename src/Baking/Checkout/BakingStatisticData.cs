/*
 * The baking kitchen's sales: cakes and portions sold.
 */
namespace Baking.Checkout
{
    public class BakingStatisticData
    {
        public int CakesSold { get; set; }
        public float PortionSold { get; set; }
    }
}
