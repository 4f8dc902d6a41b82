/*
 * The shelter's fast-delivery times from FastDeliveryConfigurationNode, in hours.
 */
namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(FastDeliveryConfigurationNode))]
	public class FastDeliveryConfiguration
	{
		[PropertyInitialize]
		public float BaseDeliveryTime { get; private set; }

		[PropertyInitialize]
		public float DeliveryTimePerItem { get; private set; }
	}
}
