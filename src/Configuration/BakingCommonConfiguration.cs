/*
 * The bakery's general rules from BakingConfigurationNode.
 */
namespace Configuration
{
	/// <summary>
	/// Each member's name matches a property of BakingConfigurationNode. The node's doughs, recipes
	/// and hashtags are read by the other baking configurations, not by this one.
	/// </summary>
	[PropertyInitializeDefaultType(typeof(BakingConfigurationNode))]
	public class BakingCommonConfiguration
	{
		[PropertyInitialize]
		public BakingCheckoutAttributes CheckoutAttributes { get; private set; }

		[PropertyInitialize]
		public float FillingValueMultipler { get; private set; }

		[PropertyInitialize]
		public float BakingCelsiusTemperature { get; private set; }

		[PropertyInitialize]
		public float TemperatureVulnerability { get; private set; }

		[PropertyInitialize]
		public float CakeValueMultiplier { get; private set; }
	}
}
