/*
 * The pizza recipes the player has unlocked, looked up by kind and ID, and the IDs of those of a
 * kind that can be made from the usable products.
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

        public List<int> GetKnownAndUsableDoughRecipes() => GetKnownAndUsable(PizzaRecipeType.DoughRecipe);

        public List<int> GetKnownAndUsableSauceRecipes() => GetKnownAndUsable(PizzaRecipeType.SauceRecipe);

        /// <summary>
        /// The unlocked recipes of that kind whose ingredients are all available and usable.
        /// </summary>
        private List<int> GetKnownAndUsable(PizzaRecipeType recipeType)
        {
            return UnlockedRecipes.FindAll(recipe => recipe.RecipeType == recipeType &&
                recipe.Ingredients.TrueForAll(ingredient => PizzaProductsManager.Me.IsProductUnlockedAndUsable(ingredient.ProductID)))
                .ConvertAll(recipe => recipe.ID);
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
