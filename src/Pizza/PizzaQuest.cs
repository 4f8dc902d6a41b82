/*
 * A pizza quest of the quests configuration: its ID, category, whether it is a challenge, the
 * localization term of its text and its reward.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class PizzaQuest
    {
        public int Id;
        public PizzaQuestCategory Category;
        public bool Challenge;
        public string LocalizationKey;
        public PizzaQuestReward Reward = new PizzaQuestReward();

        public string GetLocalization()
        {
            return Localization.Get(LocalizationKey);
        }
    }
}
