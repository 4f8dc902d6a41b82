/*
 * One sliced variant of a product: how it is cut, the product a portion of it makes, the grams of
 * a portion, the most grams a tray holds of it, and the size of its pieces.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class SlicedProductData
	{
		public int ProductID;
		public Pizza.BemarInsidesType InsidesType;
		public float GramsWeight;
		public float BemarMaximumGramsWeight;
		public Pizza.BemarInsidesSize ProductSize;
	}
}
