/*
 * The constants of pizza achievements: the gold stars an order needs to count for order and
 * category achievements.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class PizzaAchievementConstants
	{
		public float OrdersMinGoldStarsToCompleteQuest;
	}
}
