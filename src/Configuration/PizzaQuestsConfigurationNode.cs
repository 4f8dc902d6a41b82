/*
 * A designer-created asset listing pizza quests.
 */
using System.Collections.Generic;
using Pizza;
using UnityEngine;

namespace Configuration
{
	public class PizzaQuestsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<PizzaQuest> AllQuests => allQuests;

		[SerializeField]
		private List<PizzaQuest> allQuests = new List<PizzaQuest>();
	}
}
