/*
 * The sliced variants of products, from SlicedProductsConfigurationNode, looked up by the whole
 * product's ID.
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
	}
}
