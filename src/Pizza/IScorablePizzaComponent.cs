/*
 * A part of a pizza that scores itself against an order.
 */
namespace Pizza
{
    public interface IScorablePizzaComponent
    {
        OrderSummaryDataScoreCell GetScore(PizzaOrder pizzaOrder);
    }
}
