/*
 * A designer-created asset holding the daily quests pack dictionary that DailyQuestsConfiguration
 * copies by name.
 */
using CS.DailyQuests;
using UnityEngine;

namespace Configuration
{
	public class DailyQuestsConfigurationNode : ScriptableObjectConfigurationNode
	{
		public DailyQuestsPackDictionary DailyQuestsDictionary => dailyQuestsDictionary;

		[SerializeField]
		private DailyQuestsPackDictionary dailyQuestsDictionary = null;
	}
}
