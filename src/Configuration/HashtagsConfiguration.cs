/*
 * The hashtags of the game, the hashtags that baking products give and the complexity levels,
 * from BakingConfigurationNode. A cake's binary hashtags are its forms' tags that are hashtags of
 * the game; its complexity is the highest level its interaction points reach.
 */
using System.Collections.Generic;
using System.Linq;
using Baking;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(BakingConfigurationNode))]
	public class HashtagsConfiguration
	{
		[PropertyInitialize]
		public List<HashtagDefinition> Hashtags { get; private set; }

		[PropertyInitialize]
		public List<BakingProductStats> ProductsStats { get; private set; }

		[PropertyInitialize]
		public List<ComplexityLevel> ComplexityLevels { get; private set; }

		public List<string> GetAllInGameHashtags()
		{
			return Hashtags.Select(hashtag => hashtag.Name).ToList();
		}

		public string GetHashtagCategory(string hashtag)
		{
			return Hashtags.FirstOrDefault(definition => definition.Name == hashtag)?.Category;
		}

		public List<string> GetCakeBinaryHashtags(Cake cake)
		{
			return cake.GetCakeFormHashtags().Where(GetAllInGameHashtags().Contains).ToList();
		}

		public string GetCakeComplexity(float interactionPoints)
		{
			return ComplexityLevels.LastOrDefault(level => interactionPoints >= level.MinInteractionPoints)?.Name;
		}
	}
}
