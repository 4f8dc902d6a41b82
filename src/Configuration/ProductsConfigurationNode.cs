/*
 * A designer-created asset listing products.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class ProductsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<ProductGroup> AllProducts => allProducts;

		[SerializeField]
		private List<ProductGroup> allProducts = new List<ProductGroup>();
	}
}
