/*
 * The counter sale's attributes: portion thresholds, pauses between sold cakes, client hashtags
 * and guests.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class BakingCheckoutAttributes
	{
		public float PortionCakeTypeThreshold;
		public float CakeFunctionScoreTreshold;
		public float CheckoutCakeSoldIntervalMin;
		public float CheckoutCakeSoldIntervalMax;
		public int BakingClientMaxHashtags;
		public float CheckoutHashtagBaseValue;
		public float CheckoutHashtagsPriorityRate;
		public int BakingClientMinGuests;
		public int BakingClientMaxGuests;
	}
}
