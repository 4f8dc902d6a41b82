/*
 * What decoration takes its product from, such as a tray in the stand: the product it puts on
 * the pizza, the input it is worked with, and what is taken after each placement.
 */
namespace Pizza.Decoration
{
    public interface IPizzaDecorationInputProvider
    {
        int DecorationProductId { get; }

        PizzaDecorationInputSystemType GetInputType();

        void AfterOnPizzaPlace();
    }
}
