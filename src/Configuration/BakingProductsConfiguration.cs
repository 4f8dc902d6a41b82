/*
 * The baking products of BakingProductsConfigurationNode.
 */
using System.Collections.Generic;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(BakingProductsConfigurationNode))]
	public class BakingProductsConfiguration
	{
		/// <summary>
		/// Has no default value, so it stays null until Initialize fills it from the node's list of
		/// the same name.
		/// </summary>
		[PropertyInitialize]
		public List<ProductGroupWithCustomColour> ProductGroupsWithCustomColours { get; private set; }
	}
}
