/*
 * The player's pizza stats: the orders collected today, counted from the orders summary and
 * started again each day.
 */
namespace Pizza
{
    public class PizzaPlayerStats
    {
        public int DailyCollectedOrders { get; private set; }

        public void CountCollectedOrder(PizzaOrder order, OrderSummaryData summary, PizzaBase pizza)
        {
            DailyCollectedOrders++;
        }

        public void ResetDaily()
        {
            DailyCollectedOrders = 0;
        }
    }
}
