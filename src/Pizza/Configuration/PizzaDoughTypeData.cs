/*
 * A dough type and the product IDs a dough needs to be of that type.
 */
using System;
using System.Collections.Generic;

namespace Pizza.Configuration
{
	[Serializable]
	public class PizzaDoughTypeData
	{
		public string DoughType;
		public List<int> Ingredients = new List<int>();
	}
}
