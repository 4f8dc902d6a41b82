/*
 * A designer-created asset listing products and their sliced variants.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class SlicedProductsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<SlicedProductDefinition> SlicedProducts => slicedProducts;

		[SerializeField]
		private List<SlicedProductDefinition> slicedProducts = new List<SlicedProductDefinition>();
	}
}
