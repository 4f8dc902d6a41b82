/*
 * The pizza orders open in the kitchen. Rerolling an order puts another order in its place and
 * tells the listeners which order was replaced by which.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    public class OrdersManager
    {
        public List<PizzaOrder> CurrentOrders { get; } = new List<PizzaOrder>();

        public event Action<PizzaOrder, PizzaOrder> OrderRerolled;

        public void RerollOrder(PizzaOrder order, PizzaOrder newOrder)
        {
            int index = CurrentOrders.IndexOf(order);

            if (index < 0)
            {
                return;
            }

            CurrentOrders[index] = newOrder;
            OrderRerolled?.Invoke(order, newOrder);
        }
    }
}
