/*
 * Helpers of the pizza modes. TryCreatePizzaDoughStats makes a dough's stats from its ingredients:
 * ingredients of no dough type are dangerous objects, left out unless asked for; the weight is the
 * sum of the quantities kept and each ingredient's share its part of it; the dough type is the first
 * configured one whose ingredients are all in the dough. OrderIsAcceptable tells whether an order
 * template can be made of the known recipes and ingredients, and GetKnownOrders lists the templates of
 * the player's tier that can; orders and their IDs convert both ways.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Configuration;
using Pizza.Configuration;

namespace Pizza
{
    public static class PizzaHelpers
    {
        /// <summary>
        /// True when one of the template's doughs and one of its sauces are known, and either all of
        /// its ingredients are known, none more than maxIdentical times, or each category it names
        /// holds a known ingredient.
        /// </summary>
        public static bool OrderIsAcceptable(PizzaOrderTemplate template, List<int> knownDoughs, List<int> knownSauces, List<int> knownIngredients, List<ProductCategory> categories, int maxIdentical)
        {
            if (!template.AcceptableDoughRecipes.Any(knownDoughs.Contains) || !template.AcceptableSauceRecipes.Any(knownSauces.Contains))
            {
                return false;
            }

            if (template.IngredientsIDs.Count > 0)
            {
                return template.IngredientsIDs.All(knownIngredients.Contains) && template.IngredientsIDs.GroupBy(id => id).All(group => group.Count() <= maxIdentical);
            }

            return template.IngredientsCategoriesMasks.All(mask => categories.Any(category => category.GroupName == mask && category.ProductsIDs.Any(knownIngredients.Contains)));
        }

        public static List<PizzaOrderTemplate> GetKnownOrders()
        {
            PizzaService service = Game.Services.GetService<PizzaService>();
            List<int> knownDoughs = service.RecipesManager.GetKnownAndUsableDoughRecipes();
            List<int> knownSauces = service.RecipesManager.GetKnownAndUsableSauceRecipes();
            List<int> knownIngredients = PizzaProductsManager.Me.GetAvailableAndUsableProductsIDs();
            List<ProductCategory> categories = Game.Configurations.Common.Products.GetProductsCategoriesByContent(PizzaOrderTemplate.productCategoriesContents);
            int maxIdentical = Game.Configurations.Pizza.Constants.PizzaOrdersConstants.MaxNumberOfIdenticalIngredients;
            return Game.Configurations.Pizza.Orders.GetAllOrdersForTier(service.PlayerStats.GetPlayerTier())
                .FindAll(template => OrderIsAcceptable(template, knownDoughs, knownSauces, knownIngredients, categories, maxIdentical));
        }

        public static List<int> OrdersToIds(List<PizzaOrderTemplate> orders)
        {
            return orders.Select(order => order.OrderID).ToList();
        }

        /// <summary>
        /// Unknown IDs are left out.
        /// </summary>
        public static List<PizzaOrderTemplate> IDsToOrders(List<int> orderIDs)
        {
            return orderIDs.Select(Game.Configurations.Pizza.Orders.GetTemplate).Where(order => order != null).ToList();
        }

        public static bool TryCreatePizzaDoughStats(Dictionary<int, float> ingredientsWithQuantity, out PizzaDoughStats stats, out string report, out PizzaDoughState state, bool includeDangerousObject = false, bool findDoughType = true)
        {
            List<PizzaDoughTypeData> doughTypes = Game.Configurations.Pizza.PizzaGenerator.DoughTypes;
            stats = new PizzaDoughStats();
            state = new PizzaDoughState();
            StringBuilder reportBuilder = new StringBuilder("Dough:");

            foreach (KeyValuePair<int, float> ingredient in ingredientsWithQuantity.Where(pair => pair.Value > 0f))
            {
                if (!doughTypes.Any(doughType => doughType.Ingredients.Contains(ingredient.Key)))
                {
                    state.DangerousObjects.Add(ingredient.Key);
                    if (!includeDangerousObject)
                    {
                        continue;
                    }
                }

                stats.Weight += ingredient.Value;
                stats.IngredientShares[ingredient.Key] = ingredient.Value;
            }

            foreach (int productID in stats.IngredientShares.Keys.ToList())
            {
                stats.IngredientShares[productID] /= stats.Weight;
                reportBuilder.Append($" {productID}: {stats.IngredientShares[productID]:P0}");
            }

            if (findDoughType)
            {
                Dictionary<int, float> shares = stats.IngredientShares;
                stats.DoughType = doughTypes.FirstOrDefault(doughType => doughType.Ingredients.All(shares.ContainsKey))?.DoughType;
                state.TypeFound = stats.DoughType != null;
            }

            report = reportBuilder.Append($", type {stats.DoughType}, weight {stats.Weight}").ToString();
            return state.TypeFound;
        }
    }
}
