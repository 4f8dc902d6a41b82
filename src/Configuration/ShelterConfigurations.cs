/*
 * The configurations of the shelter modes, reached as Game.Configurations.Shelter.
 */
namespace Configuration
{
	/// <summary>
	/// Holds the shelter configurations as attribute-marked properties that nothing here assigns;
	/// the constructor only forwards the node collection to ConfigurationsSubsystemBase.
	/// </summary>
	public class ShelterConfigurations : ConfigurationsSubsystemBase
	{
		[Configuration, CreateInstance]
		public CustomFastDeliveryProductsConfiguration CustomFastDeliveryProducts { get; private set; }

		[Configuration, CreateInstance]
		public FastDeliveryConfiguration FastDelivery { get; private set; }

		public ShelterConfigurations(ConfigurationNodesCollection configurationNodesCollection) : base(configurationNodesCollection)
		{
		}
	}
}
