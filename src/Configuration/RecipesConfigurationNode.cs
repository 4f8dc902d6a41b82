/*
 * A designer-created asset listing classic recipes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	/// <summary>
	/// Supplies the AllRecipes list that RecipesConfiguration reads by that property name; the
	/// field starts empty for a new asset.
	/// </summary>
	public class RecipesConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<Recipe> AllRecipes => allRecipes;

		[SerializeField]
		private List<Recipe> allRecipes = new List<Recipe>();
	}
}
