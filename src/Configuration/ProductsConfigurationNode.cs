/*
 * A designer-created asset listing products, the products unlocked at start and product categories.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	/// <summary>
	/// Supplies products, start-unlocked product IDs and categories to ProductsConfiguration, which
	/// reads these property names through ListAggregatePropertyInitializer.
	/// </summary>
	public class ProductsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<ProductGroup> AllProducts => allProducts;
		public List<int> UnlockedAtStartProductsIDs => unlockedAtStartProductsIDs;
		public List<ProductCategory> ProductCategories => productCategories;

		/// <summary>
		/// GetProductByID takes the first entry with a matching id, so a repeated id hides later
		/// entries.
		/// </summary>
		[SerializeField]
		private List<ProductGroup> allProducts = new List<ProductGroup>();

		[SerializeField]
		private List<int> unlockedAtStartProductsIDs = new List<int>();

		[SerializeField]
		private List<ProductCategory> productCategories = new List<ProductCategory>();
	}
}
