/*
 * The packs of daily quests that the daily quests configuration holds.
 */
using System;

namespace CS.DailyQuests
{
    [Serializable]
    public class DailyQuestsPackDictionary
    {
    }
}
