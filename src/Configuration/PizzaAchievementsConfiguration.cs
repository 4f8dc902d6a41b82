/*
 * The pizza achievements of PizzaAchievementsConfigurationNode: the achievement of each product
 * category, the achievement of each order and the achievements' constants.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(PizzaAchievementsConfigurationNode))]
	public class PizzaAchievementsConfiguration
	{
		[PropertyInitialize]
		public PizzaAchievementConstants PizzaAchievementConstants { get; private set; }

		[PropertyInitialize]
		public List<AchievementForID> ProductCategoriesAchievements { get; private set; }

		[PropertyInitialize]
		public List<AchievementForID> OrdersAchievements { get; private set; }

		public Dictionary<string, string> GetProductCategoriesAchievements()
		{
			return ProductCategoriesAchievements.ToDictionary(entry => entry.ID, entry => entry.AchievementID);
		}

		public bool TryGetOrderAchievement(int orderID, out string achievementID)
		{
			achievementID = OrdersAchievements.Find(entry => entry.ID == orderID.ToString())?.AchievementID;
			return achievementID != null;
		}
	}
}
