/*
 * A designer-created asset listing the prices of products, containers and tools, which the
 * shelter shop sells from.
 */
using UnityEngine;

namespace Configuration
{
	public class PricesConfigurationNode : ScriptableObjectConfigurationNode
	{
		public PricesConfigurationData PricesConfigurationData => pricesConfigurationData;

		[SerializeField]
		private PricesConfigurationData pricesConfigurationData = new PricesConfigurationData();
	}
}
