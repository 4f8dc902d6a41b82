/*
 * A designer-created asset holding the portions of the pizza products.
 */
using System.Collections.Generic;
using Configuration;
using UnityEngine;

namespace Pizza.Configuration
{
	public class PizzaProductsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<PizzaProductPortion> Portions => portions;

		[SerializeField]
		private List<PizzaProductPortion> portions = new List<PizzaProductPortion>();
	}
}
