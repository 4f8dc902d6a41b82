/*
 * A dispenser of a loose pizza topping that never runs out.
 */
namespace Pizza
{
    public class InfiniteLooseProductDispenser : Movable
    {
    }
}
