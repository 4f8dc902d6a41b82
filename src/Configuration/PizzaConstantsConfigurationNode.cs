/*
 * A designer-created asset holding the pizza modes' constants: the length of the order phase in
 * real seconds and the orders' constants.
 */
using UnityEngine;

namespace Configuration
{
	public class PizzaConstantsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public float PizzaTimeDayPhaseTimeInSeconds => pizzaTimeDayPhaseTimeInSeconds;
		public PizzaOrdersConstants PizzaOrdersConstants => pizzaOrdersConstants;

		[SerializeField]
		private float pizzaTimeDayPhaseTimeInSeconds = 0f;

		[SerializeField]
		private PizzaOrdersConstants pizzaOrdersConstants = new PizzaOrdersConstants();
	}
}
