/*
 * A designer-created asset listing pizza quests, with their constants.
 */
using System.Collections.Generic;
using Pizza;
using UnityEngine;

namespace Configuration
{
	/// <summary>
	/// Serves quests and quest constants to PizzaQuestsConfiguration, which copies them by these
	/// property names; both fields start non-null for a new asset.
	/// </summary>
	public class PizzaQuestsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public List<PizzaQuest> AllQuests => allQuests;
		public PizzaQuestsConstants Constants => constants;

		[SerializeField]
		private List<PizzaQuest> allQuests = new List<PizzaQuest>();

		[SerializeField]
		private PizzaQuestsConstants constants = new PizzaQuestsConstants();
	}
}
