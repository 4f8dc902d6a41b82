/*
 * The pizza orders open in the kitchen. Rerolling an order puts another order in its place and
 * tells the listeners which order was replaced by which. Starting an order from a template adds it,
 * notifies the phone's orders view and tells the listeners. A given-out order is closed.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    public class OrdersManager
    {
        public List<PizzaOrder> CurrentOrders { get; } = new List<PizzaOrder>();

        public event Action<PizzaOrder, PizzaOrder> OrderRerolled;

        /// <summary>
        /// Makes an order of the template at its set size: its ingredients, or for each category
        /// mask one known ingredient of that category drawn at random; its dough and sauce the ones
        /// set on the template, else one of its acceptable known recipes drawn at random. What was set on
        /// the template was for this order only and is cleared.
        /// </summary>
        public PizzaOrder StartOrder(PizzaOrderTemplate template, List<int> knownDoughRecipes, List<int> knownSauceRecipes, List<int> knownIngredients, bool isCustomMenuOrder)
        {
            PizzaOrder order = CreateOrder(template, knownDoughRecipes, knownSauceRecipes, knownIngredients);
            CurrentOrders.Add(order);
            Game.KitchenServices.MobileNotifications?.Notify<GUI.PhoneUI.OrdersView>();
            OrderStarted?.Invoke(order, isCustomMenuOrder);
            return order;
        }

        public PizzaOrder CreateOrder(PizzaOrderTemplate template, List<int> knownDoughRecipes, List<int> knownSauceRecipes, List<int> knownIngredients)
        {
            PizzaOrder order = new PizzaOrder { OrderId = template.OrderID, Size = template.Size };
            order.Ingredients.AddRange(template.IngredientsIDs);

            foreach (string mask in template.IngredientsCategoriesMasks)
            {
                List<int> category = Game.Configurations.Common.Products.GetProductsCategoriesByContent(PizzaOrderTemplate.productCategoriesContents)
                    .Find(c => c.GroupName == mask)?.ProductsIDs.FindAll(knownIngredients.Contains) ?? new List<int>();
                if (category.Count > 0)
                {
                    order.Ingredients.Add(category[UnityEngine.Random.Range(0, category.Count)]);
                }
            }

            order.DoughRecipe = template.OverriddenDoughRecipe >= 0 ? template.OverriddenDoughRecipe : Draw(template.AcceptableDoughRecipes, knownDoughRecipes);
            order.SauceRecipe = template.OverriddenSauceRecipe >= 0 ? template.OverriddenSauceRecipe : Draw(template.AcceptableSauceRecipes, knownSauceRecipes);
            template.OverridePizzaSize(PizzaSize.Small);
            template.OverridePizzaDoughRecipe(-1);
            template.OverridePizzaSauceRecipe(-1);
            return order;
        }

        public event Action<PizzaOrder, bool> OrderStarted;

        private static int Draw(List<int> acceptable, List<int> known)
        {
            List<int> usable = acceptable.FindAll(known.Contains);
            return usable.Count > 0 ? usable[UnityEngine.Random.Range(0, usable.Count)] : -1;
        }

        public void CloseOrder(PizzaOrder order)
        {
            CurrentOrders.Remove(order);
        }

        public void RerollOrder(PizzaOrder order, PizzaOrder newOrder)
        {
            int index = CurrentOrders.IndexOf(order);

            if (index < 0)
            {
                return;
            }

            CurrentOrders[index] = newOrder;
            OrderRerolled?.Invoke(order, newOrder);
        }
    }
}
