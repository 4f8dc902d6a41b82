/*
 * The pizza products' data of PizzaProductsConfigurationNode: the grams of one portion of a product
 * on a pizza of each size, optionally rounded to whole grams. An unknown product has no portion.
 */
using System.Collections.Generic;
using Configuration;
using UnityEngine;

namespace Pizza.Configuration
{
	[PropertyInitializeDefaultType(typeof(PizzaProductsConfigurationNode))]
	public class PizzaProductsConfiguration
	{
		[PropertyInitialize]
		public List<PizzaProductPortion> Portions { get; private set; }

		public float GetProductPortionForPizzaSize(int productID, PizzaSize pizzaSize, bool rounded)
		{
			PizzaProductPortion portion = Portions.Find(p => p.ProductID == productID);
			float grams = portion == null ? 0f : pizzaSize == PizzaSize.Small ? portion.SmallGrams : pizzaSize == PizzaSize.Medium ? portion.MediumGrams : portion.LargeGrams;
			return rounded ? Mathf.Round(grams) : grams;
		}
	}
}
