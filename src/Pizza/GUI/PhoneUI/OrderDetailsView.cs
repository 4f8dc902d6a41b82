/*
 * The orders app's view of one live order; the pin action pins the order to the phone's top bar or
 * unpins it.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class OrderDetailsView : MobileAppView
    {
        [SerializeField] private OrderElementBase orderElement;

        public PizzaOrder Order { get; private set; }

        public void SetData(PizzaOrder order)
        {
            Order = order;
        }

        public override void Refresh()
        {
            orderElement.SetData(Order);
        }

        public override void TogglePinRecipe()
        {
            if (PhoneController.Me.PinnedElement == Order)
            {
                PhoneController.Me.UnpinCurrentElement();
            }
            else
            {
                PhoneController.Me.PinElement(Order);
            }
        }
    }
}
