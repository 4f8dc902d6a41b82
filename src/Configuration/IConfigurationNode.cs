/*
 * A source of configuration values: ConfigurationsSubsystemBase reads configuration members from
 * the nodes of a ConfigurationNodesCollection by their type.
 */
namespace Configuration
{
	public interface IConfigurationNode
	{
	}
}
