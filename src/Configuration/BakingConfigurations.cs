/*
 * The configurations of the baking modes, reached as Game.Configurations.Baking.
 */
namespace Configuration
{
	public class BakingConfigurations : ConfigurationsSubsystemBase
	{
		[Configuration, CreateInstance]
		public BakingProductsConfiguration Products { get; private set; }

		public BakingConfigurations(ConfigurationNodesCollection configurationNodesCollection) : base(configurationNodesCollection)
		{
		}
	}
}
