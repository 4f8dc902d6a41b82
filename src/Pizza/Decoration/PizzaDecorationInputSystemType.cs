/*
 * The ways a product is put on a pizza during decoration.
 */
namespace Pizza.Decoration
{
    public enum PizzaDecorationInputSystemType
    {
        Sauce,
        Topping,
        SmallSizeWhole,
        NormalSizeWhole,
        SmallSizeSlice,
        NormalSizeSlice
    }
}
