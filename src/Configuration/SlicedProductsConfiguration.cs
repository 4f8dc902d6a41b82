/*
 * The sliced variants of products, from SlicedProductsConfigurationNode, looked up by the whole
 * product's ID, and with the cut type the variant of one cut.
 */
using System.Collections.Generic;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(SlicedProductsConfigurationNode))]
	public class SlicedProductsConfiguration
	{
		[PropertyInitialize]
		public List<SlicedProductDefinition> SlicedProducts { get; private set; }

		public System.Collections.ObjectModel.ReadOnlyCollection<SlicedProductDefinition> ReadOnlySlicedProductsCollection => SlicedProducts.AsReadOnly();

		public bool TryFindSlicedProductDefinition(int productID, out SlicedProductDefinition definition)
		{
			definition = SlicedProducts.Find(slicedProduct => slicedProduct.ProductID == productID);
			return definition != null;
		}

		public bool TryFindSlicedProductData(int productID, Pizza.BemarInsidesType insidesType, out SlicedProductData data)
		{
			data = null;
			if (TryFindSlicedProductDefinition(productID, out var definition))
				data = definition.SlicedProductData.Find(sliced => sliced.InsidesType == insidesType);
			return data != null;
		}
	}
}
