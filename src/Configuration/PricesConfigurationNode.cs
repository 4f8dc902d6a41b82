/*
 * A designer-created asset listing prices of products, containers and tools.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class PricesConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<PriceData> Prices => prices;

		[SerializeField]
		private List<PriceData> prices = new List<PriceData>();
	}
}
