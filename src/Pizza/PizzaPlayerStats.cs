/*
 * The player's pizza stats: the orders collected today, counted from the orders summary and
 * started again each day, and the prestige earned by the rewards of completed quests, which sets
 * the player's tier; a reward's perk is bought for the player. Both are saved.
 */
using System;

namespace Pizza
{
    public class PizzaPlayerStats : ISaveable
    {
        public bool SaveInDefaultSave => false;

        public int SavePriority => 0;

        public int DailyCollectedOrders { get; private set; }

        public int Prestige { get; private set; }

        public event Action<int> PrestigeChanged;

        public void CountCollectedOrder(PizzaOrder order, OrderSummaryData summary, PizzaBase pizza)
        {
            DailyCollectedOrders++;
        }

        public void CollectQuestReward(PizzaQuest quest)
        {
            Prestige += quest.Reward.Prestige;
            if (quest.Reward.PerkId > 0)
            {
                PizzaSkillSystem.Me.SaveBoughtPerkID(quest.Reward.PerkId);
            }
            PrestigeChanged?.Invoke(Prestige);
        }

        /// <summary>
        /// One tier for each PrestigePerTier of prestige.
        /// </summary>
        public int GetPlayerTier()
        {
            int prestigePerTier = Game.Configurations.Pizza.Constants.PizzaOrdersConstants.PrestigePerTier;
            return prestigePerTier > 0 ? Prestige / prestigePerTier : 0;
        }

        public ISavePack SaveYourself()
        {
            return new PizzaPlayerStatsSave { dailyCollectedOrders = DailyCollectedOrders, prestige = Prestige };
        }

        public class PizzaPlayerStatsSave : ISavePack
        {
            public int dailyCollectedOrders;
            public int prestige;

            public void AfterLoad()
            {
                PizzaPlayerStats stats = Game.CurrentPizzaGameService.PlayerStats;
                stats.DailyCollectedOrders = dailyCollectedOrders;
                stats.Prestige = prestige;
                stats.PrestigeChanged?.Invoke(prestige);
            }
        }

        public void ResetDaily()
        {
            DailyCollectedOrders = 0;
        }
    }
}
