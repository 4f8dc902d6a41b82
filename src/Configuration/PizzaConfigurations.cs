/*
 * The configurations of the pizza modes, reached as Game.Configurations.Pizza: recipes, constants,
 * the pizza generator, quests, sliced products, achievements, order templates and product portions.
 */
namespace Configuration
{
	/// <summary>
	/// Holds one configuration object per pizza concern as properties with private setters that
	/// nothing here assigns; they are marked for the configuration subsystem, and the shown ones
	/// name their source node type.
	/// </summary>
	public class PizzaConfigurations : ConfigurationsSubsystemBase
	{
		/// <summary>
		/// Filled from PizzaRecipesConfigurationNode by property name.
		/// </summary>
		[Configuration, CreateInstance]
		public PizzaRecipesConfiguration Recipes { get; private set; }

		/// <summary>
		/// Filled from PizzaConstantsConfigurationNode by property name.
		/// </summary>
		[Configuration, CreateInstance]
		public PizzaConstantsConfiguration Constants { get; private set; }

		[Configuration, CreateInstance]
		public Pizza.Configuration.PizzaGeneratorConfiguration PizzaGenerator { get; private set; }

		/// <summary>
		/// Filled from PizzaQuestsConfigurationNode by property name.
		/// </summary>
		[Configuration, CreateInstance]
		public PizzaQuestsConfiguration Quests { get; private set; }

		[Configuration, CreateInstance]
		public SlicedProductsConfiguration SlicedProducts { get; private set; }

		/// <summary>
		/// Filled from PizzaAchievementsConfigurationNode by property name.
		/// </summary>
		[Configuration, CreateInstance]
		public PizzaAchievementsConfiguration AchievementsConfiguration { get; private set; }

		[Configuration, CreateInstance]
		public Pizza.Configuration.PizzaOrdersConfiguration Orders { get; private set; }

		[Configuration, CreateInstance]
		public Pizza.Configuration.PizzaProductsConfiguration Products { get; private set; }

		[Configuration, CreateInstance]
		public Pizza.Configuration.PizzaCustomMenuConfiguration CustomMenuConfiguration { get; private set; }

		/// <summary>
		/// Only forwards the node collection to the base class.
		/// </summary>
		public PizzaConfigurations(ConfigurationNodesCollection configurationNodesCollection) : base(configurationNodesCollection)
		{
		}
	}
}
