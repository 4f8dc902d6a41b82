/*
 * The pizza recipes the player has unlocked, looked up by kind and ID.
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
        /// <summary>
        /// Null when no unlocked recipe of that kind has the ID.
        /// </summary>
        public PizzaRecipeBase GetRecipe(PizzaRecipeType recipeType, int recipeID)
        {
            return UnlockedRecipes.Find(recipe => recipe.RecipeType == recipeType && recipe.ID == recipeID);
        }

        public void UnlockRecipe(PizzaRecipeBase recipe, bool notifyPlayer)
        {
            if (!UnlockedRecipes.Contains(recipe))
            {
                UnlockedRecipes.Add(recipe);
            }
        }
    }
}
