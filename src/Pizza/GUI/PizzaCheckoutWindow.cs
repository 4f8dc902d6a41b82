/*
 * The window in which a finished pizza is handed over for an order: one row per open order, made
 * from the row template each time it opens; choosing a row gives the pizza out for that order,
 * which scores it and closes the order.
 */
using System.Collections.Generic;
using CS.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI
{
    public class PizzaCheckoutWindow : GUIGenericWindow
    {
        [SerializeField] private Button rowTemplate;

        private readonly List<Button> rows = new List<Button>();

        private PizzaBase pizza;

        public IReadOnlyList<Button> Rows => rows;

        public void Open(PizzaBase pizzaToGive)
        {
            pizza = pizzaToGive;
            rows.ForEach(row => Destroy(row.gameObject));
            rows.Clear();

            foreach (PizzaOrder order in Game.CurrentPizzaGameService.OrdersManager.CurrentOrders)
            {
                Button row = Instantiate(rowTemplate, rowTemplate.transform.parent);
                row.gameObject.SetActive(true);
                row.GetComponentInChildren<AutoLocalizedTextMeshProUGUI>(true).text = Game.Configurations.Pizza.Orders.GetTemplate(order.OrderId)?.LocalizationId;
                row.onClick.AddListener(() => GiveOut(order));
                rows.Add(row);
            }

            OpenWindow();
        }

        private void GiveOut(PizzaOrder order)
        {
            CloseWindow();
            Game.CurrentPizzaGameService.OrdersSummaryManager.CollectOrderSummary(pizza, order);
            ActionsManager.Me.Remove(pizza);
        }
    }
}
