/*
 * The items that the shelter sandbox's fast-delivery shop sells, from
 * CustomFastDeliveryProductsConfigurationNode.
 */
using System.Collections.Generic;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(CustomFastDeliveryProductsConfigurationNode))]
	public class CustomFastDeliveryProductsConfiguration
	{
		[PropertyInitialize]
		public List<CustomProductDataCell> CustomProductsDataCells { get; private set; } = new List<CustomProductDataCell>();
	}
}
