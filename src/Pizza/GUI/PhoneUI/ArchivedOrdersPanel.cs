/*
 * The orders list's tab of the orders delivered today: one element per order of today's history,
 * made from the element template each time it is shown.
 */
using System.Collections.Generic;
using UnityEngine;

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
                elements.Add(element);
            }
        }
    }
}
