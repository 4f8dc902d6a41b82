/*
 * The classic recipes of every RecipesConfigurationNode, looked up by content.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration
{
	/// <summary>
	/// Gathers classic recipes from RecipesConfigurationNode assets through
	/// ListAggregatePropertyInitializer and filters them by content.
	/// </summary>
	[PropertyInitializeDefaultType(typeof(RecipesConfigurationNode))]
	public class RecipesConfiguration
	{
		[PropertyInitialize(InitializerType = typeof(ListAggregatePropertyInitializer))]
		public List<Recipe> AllRecipes { get; private set; } = new List<Recipe>();

		public List<Recipe> GetRecipesByContentID(List<string> contentIDs)
		{
			// Keeps AllRecipes order; a null contentIDs throws once any recipe is checked.
			return AllRecipes.Where(recipe => contentIDs.Contains(recipe.ContentID)).ToList();
		}
	}
}
