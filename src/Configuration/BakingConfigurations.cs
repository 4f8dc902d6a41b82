/*
 * The configurations of the baking modes, reached as Game.Configurations.Baking.
 */
namespace Configuration
{
	/// <summary>
	/// The base constructor creates every member and Initialize fills them. GameConfigurations
	/// initializes this group after the pizza group and before the shelter group.
	/// </summary>
	public class BakingConfigurations : ConfigurationsSubsystemBase
	{
		[Configuration, CreateInstance]
		public BakingProductsConfiguration Products { get; private set; }

		[Configuration, CreateInstance]
		public BakingCommonConfiguration Common { get; private set; }

		[Configuration, CreateInstance]
		public DoughDefinitionsConfiguration DoughDefinitions { get; private set; }

		[Configuration, CreateInstance]
		public HashtagsConfiguration HashtagsConfiguration { get; private set; }

		[Configuration, CreateInstance]
		public BakingRecipesConfiguration Recipes { get; private set; }

		[Configuration, CreateInstance]
		public SocialReactionsConfiguration SocialReactions { get; private set; }

		/// <summary>
		/// Only hands the node collection to the base. Common, DoughDefinitions,
		/// HashtagsConfiguration and Recipes all read the same BakingConfigurationNode.
		/// </summary>
		public BakingConfigurations(ConfigurationNodesCollection configurationNodesCollection) : base(configurationNodesCollection)
		{
		}
	}
}
