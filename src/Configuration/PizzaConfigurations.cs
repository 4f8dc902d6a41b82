/*
 * The configurations of the pizza modes, reached as Game.Configurations.Pizza.
 */
namespace Configuration
{
	public class PizzaConfigurations : ConfigurationsSubsystemBase
	{
		[Configuration, CreateInstance]
		public PizzaRecipesConfiguration Recipes { get; private set; }

		public PizzaConfigurations(ConfigurationNodesCollection configurationNodesCollection) : base(configurationNodesCollection)
		{
		}
	}
}
