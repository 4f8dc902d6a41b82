/*
 * The achievement unlocked by one ID (a product category or an order).
 */
using System;

namespace Configuration
{
	[Serializable]
	public class AchievementForID
	{
		public string ID;
		public string AchievementID;
	}
}
