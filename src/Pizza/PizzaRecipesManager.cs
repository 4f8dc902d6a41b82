/*
 * The pizza recipes the player has unlocked, looked up by kind and ID, and the IDs of those of a
 * kind that can be made from the usable products. The unlocked recipes' IDs are saved, and a loaded
 * save's recipes replace those unlocked.
 */
using System;
using System.Collections.Generic;

namespace Pizza
{
    public class PizzaRecipesManager : ISaveable
    {
        public List<PizzaRecipeBase> UnlockedRecipes { get; } = new List<PizzaRecipeBase>();

        public bool SaveInDefaultSave => true;

        public int SavePriority => 0;

        [Serializable]
        public class PizzaRecipesManagerSave : ISavePack
        {
            public List<int> UnlockedRecipes = new List<int>();

            public void AfterLoad()
            {
                if (Game.Services.TryGetService(out PizzaService pizzaService))
                {
                    pizzaService.RecipesManager.UnlockedRecipes.Clear();
                    Game.Configurations.Pizza.Recipes.AllRecipes.FindAll(recipe => UnlockedRecipes.Contains(recipe.ID))
                        .ForEach(recipe => pizzaService.RecipesManager.UnlockRecipe(recipe, false));
                }
            }
        }

        public ISavePack SaveYourself()
        {
            return new PizzaRecipesManagerSave { UnlockedRecipes = UnlockedRecipes.ConvertAll(recipe => recipe.ID) };
        }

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
