/*
 * A designer-created asset with the bakery's rules: baking temperature and heat, cake value,
 * counter sale attributes, doughs and cake recipes, hashtags and social reactions.
 */
using System.Collections.Generic;
using Baking;
using UnityEngine;

namespace Configuration
{
	/// <summary>
	/// Several baking configurations read this one asset. The single values and checkout attributes
	/// go to BakingCommonConfiguration, doughs to DoughDefinitionsConfiguration, recipes to
	/// BakingRecipesConfiguration, and hashtags, product stats and complexity levels to
	/// HashtagsConfiguration.
	/// </summary>
	public class BakingConfigurationNode : ScriptableObjectConfigurationNode
	{
		public BakingCheckoutAttributes CheckoutAttributes => checkoutAttributes;
		public float FillingValueMultipler => fillingValueMultipler;
		public float BakingCelsiusTemperature => bakingCelsiusTemperature;
		public float TemperatureVulnerability => temperatureVulnerability;
		public float CakeValueMultiplier => cakeValueMultiplier;
		public List<DoughDefinition> Doughs => doughs;
		public List<CakeRecipe> CakeRecipes => cakeRecipes;
		public List<HashtagDefinition> Hashtags => hashtags;
		public List<BakingProductStats> ProductsStats => productsStats;
		public List<ComplexityLevel> ComplexityLevels => complexityLevels;
		public List<SocialReactionScore> ScoreReactions => scoreReactions;
		public List<CakeComplexityReaction> ComplexityReactions => complexityReactions;

		[SerializeField]
		private BakingCheckoutAttributes checkoutAttributes = new BakingCheckoutAttributes();
		[SerializeField]
		private float fillingValueMultipler, bakingCelsiusTemperature, temperatureVulnerability, cakeValueMultiplier;
		/// <summary>
		/// A layer's dough is the first one whose ingredient set equals the layer's products, so of
		/// two doughs with the same ingredients the second is never chosen.
		/// </summary>
		[SerializeField]
		private List<DoughDefinition> doughs = new List<DoughDefinition>();
		/// <summary>
		/// A recipe matches a cake when their sets of dough IDs are equal, so the order and any
		/// repeats of IDs here make no difference.
		/// </summary>
		[SerializeField]
		private List<CakeRecipe> cakeRecipes = new List<CakeRecipe>();
		[SerializeField]
		private List<HashtagDefinition> hashtags = new List<HashtagDefinition>();
		[SerializeField]
		private List<BakingProductStats> productsStats = new List<BakingProductStats>();
		/// <summary>
		/// GetCakeComplexity takes the last level in list order whose minimum is reached. With
		/// levels at 0, 10 and 20 kept in that order, 15 points picks the 10 level, and points
		/// below every level give null.
		/// </summary>
		[SerializeField]
		private List<ComplexityLevel> complexityLevels = new List<ComplexityLevel>();
		[SerializeField]
		private List<SocialReactionScore> scoreReactions = new List<SocialReactionScore>();
		[SerializeField]
		private List<CakeComplexityReaction> complexityReactions = new List<CakeComplexityReaction>();
	}
}
