/*
 * A designer-created asset listing pizza recipes.
 */
using System.Collections.Generic;
using Pizza;
using UnityEngine;

namespace Configuration
{
	/// <summary>
	/// Supplies the recipe list that PizzaRecipesConfiguration copies through its same-named
	/// AllRecipes property and searches by ID and type.
	/// </summary>
	public class PizzaRecipesConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<PizzaRecipeBase> AllRecipes => allRecipes;

		[SerializeField]
		private List<PizzaRecipeBase> allRecipes = new List<PizzaRecipeBase>();
	}
}
