/*
 * A product put on a pizza.
 */
namespace Pizza
{
    public interface IPizzaDecorationProduct
    {
        int ProductID { get; }
    }
}
