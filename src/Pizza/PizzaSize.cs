/*
 * The sizes of pizza, by the volume level of their dough.
 */
namespace Pizza
{
    public enum PizzaSize
    {
        Small = 1,
        Large = 2
    }
}
