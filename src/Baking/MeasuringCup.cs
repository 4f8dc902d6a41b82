/*
 * The measuring cup: it carries an amount of one loose product.
 */
namespace Baking
{
    public class MeasuringCup : MovableTool
    {
        public int LooseProductID = -1;

        public bool TransferSomething => LooseProductID >= 0;
    }
}
