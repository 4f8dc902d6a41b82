/*
 * A designer-created asset with the products that baking shows in a colour of their own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class BakingProductsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<ProductGroupWithCustomColour> ProductGroupsWithCustomColours => productGroupsWithCustomColours;

		[SerializeField]
		private List<ProductGroupWithCustomColour> productGroupsWithCustomColours = new List<ProductGroupWithCustomColour>();
	}
}
