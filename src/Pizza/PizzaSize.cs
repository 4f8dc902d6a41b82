/*
 * The sizes of pizza, by the volume level of their dough, and the next and previous size.
 */
namespace Pizza
{
    public enum PizzaSize
    {
        Small = 1,
        Medium = 2,
        Large = 3
    }

    public static class PizzaSizeExtensions
    {
        public static PizzaSize Next(this PizzaSize size) => size + 1;

        public static PizzaSize Previous(this PizzaSize size) => size - 1;
    }
}
