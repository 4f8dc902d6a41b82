/*
 * The products of every ProductsConfigurationNode, looked up by ID.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(ProductsConfigurationNode))]
	public class ProductsConfiguration
	{
		[PropertyInitialize(InitializerType = typeof(ListAggregatePropertyInitializer))]
		public List<ProductGroup> AllProducts { get; private set; } = new List<ProductGroup>();

		/// <summary>
		/// Null for an unknown ID.
		/// </summary>
		public ProductGroup GetProductByID(int productID)
		{
			return AllProducts.FirstOrDefault(product => product.id == productID);
		}
	}
}
