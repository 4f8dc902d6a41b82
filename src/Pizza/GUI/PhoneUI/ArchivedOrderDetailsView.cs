/*
 * The compact view of an order, shown on the phone's top bar while the order is pinned.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class ArchivedOrderDetailsView : MobileAppView
    {
        [SerializeField] private OrderElementBase orderElement;

        public void SetData(PizzaOrder order)
        {
            orderElement.SetData(order);
        }
    }
}
