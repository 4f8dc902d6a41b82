/*
 * A designer-created asset holding the pizza achievements of product categories and orders and the
 * achievements' constants.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	/// <summary>
	/// Serves achievement data through read-only properties named as in
	/// PizzaAchievementsConfiguration, which copies each one by name.
	/// </summary>
	public class PizzaAchievementsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public PizzaAchievementConstants PizzaAchievementConstants => pizzaAchievementConstants;
		/// <summary>
		/// IDs here become dictionary keys in GetProductCategoriesAchievements, so a repeated ID
		/// throws.
		/// </summary>
		public List<AchievementForID> ProductCategoriesAchievements => productCategoriesAchievements;
		/// <summary>
		/// Each entry's ID is matched against the order ID's decimal text, so order 7 needs the ID
		/// "7".
		/// </summary>
		public List<AchievementForID> OrdersAchievements => ordersAchievements;

		[SerializeField]
		private PizzaAchievementConstants pizzaAchievementConstants = new PizzaAchievementConstants();

		[SerializeField]
		private List<AchievementForID> productCategoriesAchievements = new List<AchievementForID>();

		[SerializeField]
		private List<AchievementForID> ordersAchievements = new List<AchievementForID>();
	}
}
