/*
 * A pizza quest of the quests configuration: its ID, category, whether it is a challenge, the
 * localization term of its text, its goal (the orders to give out, each with at least MinGoldStars gold
 * stars) and its reward.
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
        public int Goal;
        public int MinGoldStars;
        public PizzaQuestReward Reward = new PizzaQuestReward();

        public string GetLocalization()
        {
            return Localization.Get(LocalizationKey);
        }
    }
}
