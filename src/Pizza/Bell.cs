/*
 * The pizzeria's bell: rung, it calls for orders while ordering is enabled, which is while the day's
 * pizza time runs. The order is drawn from the known orders on the custom menu when the menu is on
 * and holds any, else from all the known orders.
 */
using System.Collections.Generic;

namespace Pizza
{
    public class Bell : Clickable
    {
        public bool OrderingEnabled => Game.CurrentPizzaGameService?.PizzaDayFlow.CanTakeOrders == true;

        public override void OnLeftClick()
        {
            PizzaService service = Game.CurrentPizzaGameService;
            if (!OrderingEnabled || service == null)
            {
                return;
            }

            List<PizzaOrderTemplate> known = PizzaHelpers.GetKnownOrders();
            List<PizzaOrderTemplate> onMenu = known.FindAll(template => service.CustomMenuService.MenuItemsManager.Menu.Contains(template.OrderID));
            bool isCustomMenuOrder = service.CustomMenuService.IsMenuEnabled && onMenu.Count > 0;
            List<PizzaOrderTemplate> templates = isCustomMenuOrder ? onMenu : known;
            if (templates.Count == 0)
            {
                return;
            }

            service.OrdersManager.StartOrder(templates[UnityEngine.Random.Range(0, templates.Count)], service.RecipesManager.GetKnownAndUsableDoughRecipes(),
                service.RecipesManager.GetKnownAndUsableSauceRecipes(), PizzaProductsManager.Me.GetAvailableAndUsableProductsIDs(), isCustomMenuOrder);
        }
    }
}
