/*
 * The constants of pizza quests: how many completed quests of a category make one of its tiers.
 */
using System;
using System.Collections.Generic;
using Pizza;

namespace Configuration
{
	[Serializable]
	public class PizzaQuestsConstants
	{
		public List<CategoryTier> CompletedQuestsPerTier = new List<CategoryTier>();

		[Serializable]
		public class CategoryTier
		{
			public PizzaQuestCategory Category;
			public int Quests;
		}

		/// <summary>
		/// 0 for a category with no entry.
		/// </summary>
		public int GetCompletedQuestsPerTier(PizzaQuestCategory category)
		{
			return CompletedQuestsPerTier.Find(tier => tier.Category == category)?.Quests ?? 0;
		}
	}
}
