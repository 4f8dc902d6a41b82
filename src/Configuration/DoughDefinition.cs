/*
 * A known dough: its ID, name and the products it is made of.
 */
using System;
using System.Collections.Generic;

namespace Configuration
{
	[Serializable]
	public class DoughDefinition
	{
		public int DoughID;
		public string DoughName;
		public List<int> Ingredients = new List<int>();
	}
}
