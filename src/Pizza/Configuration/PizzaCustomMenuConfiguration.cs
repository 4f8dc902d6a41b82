/*
 * The custom menu's data of PizzaCustomMenuConfigurationNode: the fewest dishes a menu may have.
 */
using Configuration;

namespace Pizza.Configuration
{
	[PropertyInitializeDefaultType(typeof(PizzaCustomMenuConfigurationNode))]
	public class PizzaCustomMenuConfiguration
	{
		[PropertyInitialize]
		public int MinDishesInMenu { get; private set; }
	}
}
