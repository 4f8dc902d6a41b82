/*
 * The prices of every PricesConfigurationNode, looked up by asset ID and kind; 0 when unlisted.
 * The shelter shop's price list comes from the node as well.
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

		[PropertyInitialize]
		public PricesConfigurationData PricesConfigurationData { get; private set; } = new PricesConfigurationData();

		public PricesConfigurationData.PriceData GetPriceData(int id, AssetBundleType type)
		{
			return PricesConfigurationData.PriceDataCollection.FirstOrDefault(priceData => priceData.id == id && priceData.AssetBundleType == type);
		}

		public UnityEngine.Object GetContent(PricesConfigurationData.PriceData priceData)
		{
			return priceData.content;
		}

		public float GetPrice(int id, AssetBundleType type)
		{
			return Prices.FirstOrDefault(price => price.id == id && price.type == type)?.price ?? 0f;
		}
	}
}
