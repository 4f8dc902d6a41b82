/*
 * Shows an order by the name of its order template.
 */
using UnityEngine;

namespace Pizza.GUI.PhoneUI
{
    public class OrderElementBase : MonoBehaviour
    {
        [SerializeField] private AutoLocalizedTextMeshProUGUI orderName;

        public PizzaOrder Order { get; private set; }

        public void SetData(PizzaOrder order)
        {
            Order = order;
            orderName.text = Game.Configurations.Pizza.Orders.GetTemplate(order.OrderId)?.LocalizationId;
        }
    }
}
