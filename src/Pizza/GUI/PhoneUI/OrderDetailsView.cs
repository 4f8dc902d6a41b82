/*
 * The orders app's view of one live order; the pin action pins the order to the phone's top bar or
 * unpins it. Its reroll button, while the reroll perk can be used, uses it and puts an order of
 * another known recipe (the same one when it is the only one) in the order's place.
 */
using System.Collections.Generic;
using Baking.GUI.PhoneUI;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class OrderDetailsView : MobileAppView
    {
        [SerializeField] private OrderElementBase orderElement;
        [SerializeField] private Button rerollButton;

        public PizzaOrder Order { get; private set; }

        protected override void InitView()
        {
            base.InitView();

            rerollButton.onClick.AddListener(RerollOrder);
        }

        private void RerollOrder()
        {
            PizzaService service = Game.Services.GetService<PizzaService>();
            List<PizzaOrderTemplate> known = PizzaHelpers.GetKnownOrders();
            List<PizzaOrderTemplate> templates = known.Exists(template => template.OrderID != Order.OrderId) ? known.FindAll(template => template.OrderID != Order.OrderId) : known;
            if (!SkillSystem.TryGetPerkStatic(out RerollOrderPizzaPerk perk) || !perk.CanBeUse || templates.Count == 0)
            {
                return;
            }

            PizzaOrder newOrder = service.OrdersManager.CreateOrder(templates[Random.Range(0, templates.Count)], service.RecipesManager.GetKnownAndUsableDoughRecipes(),
                service.RecipesManager.GetKnownAndUsableSauceRecipes(), PizzaProductsManager.Me.GetAvailableAndUsableProductsIDs());
            perk.Use();
            service.OrdersManager.RerollOrder(Order, newOrder);
            SetData(newOrder);
            Refresh();
        }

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
