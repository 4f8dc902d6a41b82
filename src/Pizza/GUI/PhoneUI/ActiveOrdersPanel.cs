/*
 * The orders list's tab of the orders in play: each time it is shown it makes one row per current
 * order from the row template, marked when the order is on the custom menu; a row's button opens the
 * order's details. With a gamepad the first row can be selected.
 */
using System.Collections.Generic;
using Baking.GUI.PhoneUI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pizza.GUI.PhoneUI
{
    public class ActiveOrdersPanel : MonoBehaviour
    {
        [SerializeField] private PizzaOrderListElement rowTemplate;

        private readonly List<PizzaOrderListElement> rows = new List<PizzaOrderListElement>();

        public IReadOnlyList<PizzaOrderListElement> Rows => rows;

        private void OnEnable()
        {
            rows.ForEach(row => Destroy(row.gameObject));
            rows.Clear();

            foreach (PizzaOrder order in Game.Services.GetService<PizzaService>().OrdersManager.CurrentOrders)
            {
                PizzaOrderListElement row = Instantiate(rowTemplate, rowTemplate.transform.parent);
                row.gameObject.SetActive(true);
                row.InitializeOrderElement(Game.Configurations.Pizza.Orders.GetTemplate(order.OrderId), () => OpenDetails(order));
                row.SetAsCustomMenuOrder(Game.Services.GetService<PizzaService>().CustomMenuService.MenuItemsManager.Menu.Contains(order.OrderId));
                rows.Add(row);
            }
        }

        public void SetupSelectionToFirstRecipe()
        {
            if (Game.Input.JoystickControl && rows.Count > 0)
            {
                EventSystem.current.SetSelectedGameObject(rows[0].gameObject);
            }
        }

        private void OpenDetails(PizzaOrder order)
        {
            MobileApp app = GetComponentInParent<MobileApp>();
            OrderDetailsView details = app.GetView<OrderDetailsView>();
            details.SetData(order);
            app.ForceOpenView(details);
            details.Refresh();
        }
    }
}
