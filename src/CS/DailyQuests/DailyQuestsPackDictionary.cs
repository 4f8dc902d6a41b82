/*
 * The daily quests of each day, rebuilt from the serialized list of quests after loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CS.DailyQuests
{
    [Serializable]
    public class DailyQuestsPackDictionary : Dictionary<int, List<DailyQuest>>, ISerializationCallbackReceiver
    {
        /// <summary>
        /// The flat list that OnAfterDeserialize groups by day; OnBeforeSerialize leaves it as is,
        /// so quests added to the dictionary directly are not written back to it.
        /// </summary>
        [SerializeField]
        private List<DailyQuest> quests = new List<DailyQuest>();

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
            // Clearing first keeps a repeated deserialization from adding each quest to its day a
            // second time.
            Clear();

            foreach (DailyQuest quest in quests)
            {
                if (!ContainsKey(quest.Day))
                {
                    Add(quest.Day, new List<DailyQuest>());
                }

                // Quests for days 1, 2, 1 give day 1 two quests in list order and day 2 one.
                this[quest.Day].Add(quest);
            }
        }
    }
}
