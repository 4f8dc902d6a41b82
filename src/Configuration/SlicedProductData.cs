/*
 * One sliced variant of a product.
 */
using System;

namespace Configuration
{
	[Serializable]
	public class SlicedProductData
	{
		public int ProductID;
	}
}
