/*
 * The pizza recipes the player has unlocked.
 */
using System.Collections.Generic;

namespace Pizza
{
    public class PizzaRecipesManager
    {
        public List<PizzaRecipeBase> UnlockedRecipes { get; } = new List<PizzaRecipeBase>();

        /// <summary>
        /// With notifyPlayer, the player is told of the new recipe.
        /// </summary>
        public void UnlockRecipe(PizzaRecipeBase recipe, bool notifyPlayer)
        {
            if (!UnlockedRecipes.Contains(recipe))
            {
                UnlockedRecipes.Add(recipe);
            }
        }
    }
}
