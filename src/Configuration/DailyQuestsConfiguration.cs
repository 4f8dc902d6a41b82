/*
 * Holds the daily quests pack dictionary, filled from the member of the same name on
 * DailyQuestsConfigurationNode.
 */
using CS.DailyQuests;

namespace Configuration
{
	[PropertyInitializeDefaultType(typeof(DailyQuestsConfigurationNode))]
	public class DailyQuestsConfiguration
	{
		[PropertyInitialize]
		public DailyQuestsPackDictionary DailyQuestsDictionary { get; private set; }
	}
}
