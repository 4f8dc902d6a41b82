/*
 * The known doughs from BakingConfigurationNode. A layer's dough is the known one made of exactly
 * the layer's products, or -1.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(BakingConfigurationNode))]
	public class DoughDefinitionsConfiguration
	{
		[PropertyInitialize]
		public List<DoughDefinition> Doughs { get; private set; }

		public int EvaluateDoughWithKnownRecipes(Dictionary<int, float> ingredientsMillilitersVolumes)
		{
			var dough = Doughs.FirstOrDefault(definition => definition.Ingredients.ToHashSet().SetEquals(ingredientsMillilitersVolumes.Keys));
			return dough != null ? dough.DoughID : -1;
		}

		public DoughDefinition FindDoughDefinition(int doughID)
		{
			return Doughs.FirstOrDefault(definition => definition.DoughID == doughID);
		}
	}
}
