/*
 * A designer-created asset listing event dishes by ID; the winter dishes of every such node are
 * gathered into EventDishesConfiguration.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Configuration
{
	public class EventDishesConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<int> WinterDishes => winterDishes;

		[SerializeField]
		private List<int> winterDishes = new List<int>();
	}
}
