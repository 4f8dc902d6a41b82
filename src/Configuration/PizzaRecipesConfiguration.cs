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
	}
}
