/*
 * The pizza recipes of PizzaRecipesConfigurationNode.
 */
using System.Collections.Generic;
using Pizza;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(PizzaRecipesConfigurationNode))]
	public class PizzaRecipesConfiguration
	{
		[PropertyInitialize]
		public List<PizzaRecipeBase> AllRecipes { get; private set; }

		/// <summary>
		/// Null when no recipe of that kind has the ID.
		/// </summary>
		public PizzaRecipeBase GetRecipe(int recipeID, PizzaRecipeType recipeType)
		{
			return AllRecipes.Find(recipe => recipe.ID == recipeID && recipe.RecipeType == recipeType);
		}
	}
}
