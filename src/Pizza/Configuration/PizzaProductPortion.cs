/*
 * The grams of one portion of a product on a small, a medium and a large pizza.
 */
using System;

namespace Pizza.Configuration
{
	[Serializable]
	public class PizzaProductPortion
	{
		public int ProductID;
		public float SmallGrams;
		public float MediumGrams;
		public float LargeGrams;
	}
}
