/*
 * The configurations shared by every game mode, reached as Game.Configurations.Common: kitchens,
 * recipes, products, prices, input, kitchen input, menu backgrounds, event dishes, daily quests and the slicing
 * minigame.
 */
namespace Configuration
{
	public class CommonConfigurations : ConfigurationsSubsystemBase
	{
		[Configuration, CreateInstance]
		public KitchensConfiguration Kitchens { get; private set; }

		[Configuration, CreateInstance]
		public RecipesConfiguration Recipes { get; private set; }

		[Configuration, CreateInstance]
		public ProductsConfiguration Products { get; private set; }

		[Configuration, CreateInstance]
		public PricesConfiguration Prices { get; private set; }

		[Configuration, CreateInstance]
		public InputManagerConfiguration InputManager { get; private set; }

		[Configuration, CreateInstance]
		public KitchenInputConfiguration KitchenInput { get; private set; }

		[Configuration, CreateInstance]
		public MenuBackgroundsConfiguration MenuBackgrounds { get; private set; }

		[Configuration, CreateInstance]
		public EventDishesConfiguration EventDishes { get; private set; }

		[Configuration, CreateInstance]
		public DailyQuestsConfiguration DailyQuests { get; private set; }

		[Configuration, CreateInstance]
		public CookingNinjaConfiguration CookingNinja { get; private set; }

		public CommonConfigurations(ConfigurationNodesCollection configurationNodesCollection) : base(configurationNodesCollection)
		{
		}
	}
}
