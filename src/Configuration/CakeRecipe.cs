/*
 * A cake recipe: its name and the doughs its layers are made of.
 */
using System;
using System.Collections.Generic;

namespace Configuration
{
	[Serializable]
	public class CakeRecipe
	{
		public string Name;
		public List<int> DoughIDs = new List<int>();
	}
}
