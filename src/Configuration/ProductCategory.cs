/*
 * A product category of one content: its name and the products in it.
 */
using System;
using System.Collections.Generic;

namespace Configuration
{
	[Serializable]
	public class ProductCategory
	{
		public string GroupName;
		public string ContentID;
		public List<int> ProductsIDs = new List<int>();
	}
}
