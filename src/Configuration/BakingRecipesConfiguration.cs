/*
 * The cake recipes from BakingConfigurationNode; a cake matches one made of exactly its doughs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(BakingConfigurationNode))]
	public class BakingRecipesConfiguration
	{
		[PropertyInitialize]
		public List<CakeRecipe> CakeRecipes { get; private set; }

		public bool CakeMatchesRecipe(Baking.Cake cake)
		{
			var doughs = cake.GetCakeDoughLayersIDs();
			return CakeRecipes.Any(recipe => recipe.DoughIDs.ToHashSet().SetEquals(doughs));
		}
	}
}
