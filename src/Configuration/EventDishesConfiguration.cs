/*
 * Gathers WinterDishes from EventDishesConfigurationNode assets through
 * ListAggregatePropertyInitializer; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(EventDishesConfigurationNode))]
	public class EventDishesConfiguration
	{
		[PropertyInitialize(InitializerType = typeof(ListAggregatePropertyInitializer))]
		public List<int> WinterDishes { get; set; } = new List<int>();
	}
}
