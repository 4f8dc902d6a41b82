/*
 * The pizza quests of PizzaQuestsConfigurationNode and their constants.
 */
using System.Collections.Generic;
using Pizza;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(PizzaQuestsConfigurationNode))]
	public class PizzaQuestsConfiguration
	{
		[PropertyInitialize]
		public List<PizzaQuest> AllQuests { get; private set; }

		[PropertyInitialize]
		public PizzaQuestsConstants Constants { get; private set; }
	}
}
