/*
 * A designer-created asset listing prices of products, containers and tools, and
 * the shelter shop's price list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class PricesConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<PriceData> Prices => prices;

		public PricesConfigurationData PricesConfigurationData => pricesConfigurationData;

		[SerializeField]
		private List<PriceData> prices = new List<PriceData>();

		[SerializeField]
		private PricesConfigurationData pricesConfigurationData = new PricesConfigurationData();
	}
}
