/*
 * A designer-created asset holding the pizza order templates and the icons of open product choices.
 */
using System.Collections.Generic;
using Configuration;
using UnityEngine;

namespace Pizza.Configuration
{
	public class PizzaOrdersConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<PizzaOrderTemplate> OrderTemplates => orderTemplates;
		public List<ProductCategoryNameIconPair> RandomProductCategoryNameIconPairs => randomProductCategoryNameIconPairs;

		[SerializeField]
		private List<PizzaOrderTemplate> orderTemplates = new List<PizzaOrderTemplate>();

		[SerializeField]
		private List<ProductCategoryNameIconPair> randomProductCategoryNameIconPairs = new List<ProductCategoryNameIconPair>();
	}
}
