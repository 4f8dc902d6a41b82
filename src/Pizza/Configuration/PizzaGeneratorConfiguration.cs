/*
 * The pizza generator's data of PizzaGeneratorConfigurationNode: the dough types and their
 * ingredients, the dough and pizza prefabs for each dough type and volume level, and the dough and
 * pizza materials of each dough type.
 */
using System.Collections.Generic;
using Configuration;

namespace Pizza.Configuration
{
	[PropertyInitializeDefaultType(typeof(PizzaGeneratorConfigurationNode))]
	public class PizzaGeneratorConfiguration
	{
		[PropertyInitialize]
		public List<PizzaDoughTypeData> DoughTypes { get; private set; }

		[PropertyInitialize]
		public List<PizzaAssetData> PizzaDoughAssets { get; private set; }

		[PropertyInitialize]
		public List<PizzaAssetData> PizzaAssets { get; private set; }

		[PropertyInitialize]
		public List<PizzaDoughMaterialData> PizzaMaterialData { get; private set; }
	}
}
