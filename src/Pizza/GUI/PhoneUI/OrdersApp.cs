/*
 * Keeps the orders app in step with the phone. Each time a phone window opens, it drops the pinned
 * layout. If an order is pinned while the archived details view is current, it switches to the
 * live details view for that order. Opening the app always lands on a refreshed orders list.
 */
using Baking.GUI.PhoneUI;
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    [AddComponentMenu("UI Pizza Orders App")]
    public class OrdersApp : MobileApp
    {
        private const string ANIMBOOL_PINNED = "Pinned";

        public PizzaCheckoutWindow PizzaCheckoutWindow { get; set; }

        [SerializeField] private Animator pinnedViewAnimator;

        protected override void InitView()
        {
            base.InitView();
            // Both handlers are added once, at init, and run on every window open in the order
            // they were added, so the pinned layout is reset before the view swap.
            PhoneController.Me.WindowOpened += () => ToggleDetailsPinnedView(false);
            PhoneController.Me.WindowOpened += MoveToOrderDetailsViewIfPinnedOrder;
        }

        public void ToggleDetailsPinnedView(bool pinned)
        {
            pinnedViewAnimator.SetBool(ANIMBOOL_PINNED, pinned);
        }

        private void MoveToOrderDetailsViewIfPinnedOrder()
        {
            if (PhoneController.Me.PinnedElement is PizzaOrder order && CurrentView is ArchivedOrderDetailsView)
            {
                // The data is set before the view is opened and refreshed after, so the opened
                // view shows the pinned order and not earlier contents.
                OrderDetailsView orderDetailsView = GetView<OrderDetailsView>();
                orderDetailsView.SetData(order);
                ForceOpenView(orderDetailsView);
                orderDetailsView.Refresh();
            }
        }

        protected override void OnOpenApp()
        {
            OrdersView ordersView = GetView<OrdersView>();

            ForceOpenView(ordersView);
            ordersView.Refresh();
        }
    }
}
