/*
 * The pizza modes' constants of PizzaConstantsConfigurationNode.
 */
namespace Configuration
{
	/// <summary>
	/// Copies the order-phase length and the orders' constants by name from
	/// PizzaConstantsConfigurationNode, so both property names must match the node's.
	/// </summary>
	[PropertyInitializeDefaultType(typeof(PizzaConstantsConfigurationNode))]
	public class PizzaConstantsConfiguration
	{
		[PropertyInitialize]
		public float PizzaTimeDayPhaseTimeInSeconds { get; private set; }

		[PropertyInitialize]
		public PizzaOrdersConstants PizzaOrdersConstants { get; private set; }
	}
}
