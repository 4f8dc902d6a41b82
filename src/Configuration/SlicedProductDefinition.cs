/*
 * A product and the products its slices are.
 */
using System;
using System.Collections.Generic;

namespace Configuration
{
	[Serializable]
	public class SlicedProductDefinition
	{
		public int ProductID;
		public List<SlicedProductData> SlicedProductData = new List<SlicedProductData>();
	}
}
