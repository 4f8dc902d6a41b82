/*
 * A designer-created asset holding the custom menu's settings.
 */
using Configuration;
using UnityEngine;

namespace Pizza.Configuration
{
	public class PizzaCustomMenuConfigurationNode : ScriptableObjectConfigurationNode
	{
		public int MinDishesInMenu => minDishesInMenu;

		[SerializeField]
		private int minDishesInMenu;
	}
}
