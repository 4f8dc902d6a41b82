/*
 * The orders list's tab of the orders delivered today: one element per order of today's history,
 * made from the element template each time it is shown; an element's button opens the order's
 * summary.
 */
using System.Collections.Generic;
using Baking.GUI.PhoneUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class ArchivedOrdersPanel : MonoBehaviour
    {
        [SerializeField] private ArchivedOrderElement elementTemplate;

        private readonly List<ArchivedOrderElement> elements = new List<ArchivedOrderElement>();

        public IReadOnlyList<ArchivedOrderElement> Elements => elements;

        private void OnEnable()
        {
            elements.ForEach(element => Destroy(element.gameObject));
            elements.Clear();

            PizzaService pizza = Game.CurrentPizzaGameService;
            foreach (OrderSummaryData summary in pizza.OrdersSummaryManager.GetOrdersByDay(pizza.PizzaTime.CurrentDay))
            {
                ArchivedOrderElement element = Instantiate(elementTemplate, elementTemplate.transform.parent);
                element.gameObject.SetActive(true);
                element.SetData(summary.PizzaOrder);
                element.GetComponent<Button>().onClick.AddListener(() => OpenSummary(summary));
                elements.Add(element);
            }
        }

        private void OpenSummary(OrderSummaryData summary)
        {
            MobileApp app = GetComponentInParent<MobileApp>();
            ArchivedOrderSummaryView view = app.GetView<ArchivedOrderSummaryView>();
            view.SetData(summary);
            app.ForceOpenView(view);
        }
    }
}
