/*
 * The items of the pizzeria's custom menu: whether enough recipes are known to make a menu, whether
 * the player is still picking it, the order templates picked and the product promoted.
 */
using System.Collections.Generic;
using Configuration;

namespace Pizza
{
    public class PizzaMenuItemsManager
    {
        /// <summary>
        /// True once the player knows as many recipes as the fewest dishes a menu may have.
        /// </summary>
        public bool IsRecipeThresholdReached => PizzaHelpers.GetKnownOrders().Count >= Game.Configurations.Pizza.CustomMenuConfiguration.MinDishesInMenu;

        public bool IsPickingMenuFinished { get; private set; }

        /// <summary>
        /// The order template IDs of the day's menu.
        /// </summary>
        public List<int> Menu { get; private set; } = new List<int>();

        public int PromotedProductID { get; set; } = -1;

        public void SetIsPickingMenuFinished(bool finished)
        {
            IsPickingMenuFinished = finished;
        }

        public void SetMenu(List<int> orderIDs)
        {
            Menu = orderIDs;
        }

        /// <summary>
        /// Draws the promoted product among the products that are sliced for pizzas.
        /// </summary>
        public int DrawRandomPromotedProducts()
        {
            List<SlicedProductDefinition> products = Game.Configurations.Pizza.SlicedProducts.SlicedProducts;
            PromotedProductID = products[UnityEngine.Random.Range(0, products.Count)].ProductID;
            return PromotedProductID;
        }
    }
}
