/*
 * The pizzeria's checkout spot: it takes only pizzas, and a pizza put on it opens the checkout
 * window to give it out for an order.
 */
using UnityEngine;

namespace Pizza
{
    public class PizzaCheckoutSpawnpoint : SpawnPoint
    {
        [SerializeField] private GUI.PizzaCheckoutWindow checkoutWindow;

        protected override bool CheckMove(IMovable movable)
        {
            return movable is PizzaBase;
        }

        public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
        {
            base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);

            if (toRegister is PizzaBase pizza && !fromSave)
            {
                checkoutWindow.Open(pizza);
            }
        }
    }
}
