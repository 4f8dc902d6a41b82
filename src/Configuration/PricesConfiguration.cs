/*
 * The price list of the PricesConfigurationNode, which the shelter shop sells from, looked up by
 * asset ID and kind; 0 when unlisted.
 */
using System.Linq;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(PricesConfigurationNode))]
	public class PricesConfiguration
	{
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
			return GetPriceData(id, type)?.price ?? 0f;
		}
	}
}
