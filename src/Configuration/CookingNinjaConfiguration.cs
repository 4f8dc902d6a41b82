/*
 * Holds the fruit-slicing minigame settings, copied by name from the MinigameSettings member of
 * CookingNinjaConfigurationNode.
 */

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(CookingNinjaConfigurationNode))]
	public class CookingNinjaConfiguration
	{
		[PropertyInitialize]
		public CookingNinjaConfigurationNode.CookingNinjaMinigameSettings MinigameSettings { get; private set; }
	}
}
