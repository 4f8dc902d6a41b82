/*
 * The products of every ProductsConfigurationNode, looked up by ID, with the products unlocked at
 * start and the product categories of each content, which can be listed by content.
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

		[PropertyInitialize(InitializerType = typeof(ListAggregatePropertyInitializer))]
		public List<int> UnlockedAtStartProductsIDs { get; private set; } = new List<int>();

		[PropertyInitialize(InitializerType = typeof(ListAggregatePropertyInitializer))]
		public List<ProductCategory> ProductCategories { get; private set; } = new List<ProductCategory>();

		/// <summary>
		/// Empty for an unknown ID.
		/// </summary>
		public List<int> GetConnectedProducts(int productID)
		{
			return GetProductByID(productID)?.connectedProducts ?? new List<int>();
		}

		/// <summary>
		/// The names of the categories of the given contents that hold the product.
		/// </summary>
		public IEnumerable<string> GetProductCategories(int productID, IEnumerable<string> contentIDs)
		{
			return ProductCategories.Where(category => contentIDs.Contains(category.ContentID) && category.ProductsIDs.Contains(productID)).Select(category => category.GroupName);
		}

		public List<ProductCategory> GetProductsCategoriesByContentID(string contentID)
		{
			return ProductCategories.FindAll(category => category.ContentID == contentID);
		}

		public List<ProductCategory> GetProductsCategoriesByContent(List<string> contentIDs)
		{
			return ProductCategories.FindAll(category => contentIDs.Contains(category.ContentID));
		}

		/// <summary>
		/// Null for an unknown ID.
		/// </summary>
		public ProductGroup GetProductByID(int productID)
		{
			return AllProducts.FirstOrDefault(product => product.id == productID);
		}
	}
}
