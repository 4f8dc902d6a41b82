/*
 * The prices of every PricesConfigurationNode, looked up by asset ID and kind; 0 when unlisted.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(PricesConfigurationNode))]
	public class PricesConfiguration
	{
		[PropertyInitialize(InitializerType = typeof(ListAggregatePropertyInitializer))]
		public List<PriceData> Prices { get; private set; } = new List<PriceData>();

		public float GetPrice(int id, AssetBundleType type)
		{
			return Prices.FirstOrDefault(price => price.id == id && price.type == type)?.price ?? 0f;
		}
	}
}
