/*
 * Helpers of the pizza modes. TryCreatePizzaDoughStats makes a dough's stats from its ingredients:
 * ingredients of no dough type are dangerous objects, left out unless asked for; the weight is the
 * sum of the quantities kept and each ingredient's share its part of it; the dough type is the first
 * configured one whose ingredients are all in the dough.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pizza.Configuration;

namespace Pizza
{
    public static class PizzaHelpers
    {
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
