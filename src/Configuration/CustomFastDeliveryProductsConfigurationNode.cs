/*
 * A designer-created asset listing the items of the shelter sandbox's fast-delivery shop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class CustomFastDeliveryProductsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<CustomProductDataCell> CustomProductsDataCells => customProductsDataCells;

		[SerializeField]
		private List<CustomProductDataCell> customProductsDataCells = new List<CustomProductDataCell>();
	}
}
