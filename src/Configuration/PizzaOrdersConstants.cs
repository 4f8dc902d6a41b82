/*
 * The constants of pizza orders: how many archived orders the history keeps at least.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class PizzaOrdersConstants
	{
		public int NumberOfOrdersToShowInHistory;
		public int MaxNumberOfIdenticalIngredients;
		public int PrestigePerTier;
	}
}
