/*
 * The pizza peel: it carries one pizza.
 */
namespace Pizza
{
    public class PizzaPeel : MovableTool
    {
        public PizzaBase AttachedPizza { get; set; }
    }
}
