/*
 * The classic kitchen's daily quests: when a day starts, the quests the daily quests pack gives for
 * that day are created, started and shown on the daily quests panel with their rewards; when the
 * day ends, each is checked and ended, and those completed pay their rewards: cash, then skill
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CS.DailyQuests;

public class DailyQuestsManager
{
    public List<BaseDailyQuest> CurrentQuests { get; } = new List<BaseDailyQuest>();

    public void StartDayQuests(int dayNum)
    {
        CurrentQuests.Clear();
        DailyQuestsPanel.Me?.ClearPanel();

        if (!Game.Configurations.Common.DailyQuests.DailyQuestsDictionary.TryGetValue(dayNum, out List<DailyQuest> dayQuests))
        {
            return;
        }

        foreach (DailyQuest data in dayQuests)
        {
            BaseDailyQuest quest = (BaseDailyQuest)Activator.CreateInstance(typeof(BaseDailyQuest).Assembly.GetType("CS.DailyQuests." + data.QuestType));
            quest.Initialize(data);
            CurrentQuests.Add(quest);

            if (DailyQuestsPanel.Me != null)
            {
                DailyQuestsPanel.Me.DisplayQuest(quest);
                DQRewardItem[] rewardItems = quest.UIRepresentation.GetComponentsInChildren<DQRewardItem>(true);

                for (int i = 0; i < rewardItems.Length; i++)
                {
                    rewardItems[i].Init(i < data.Rewards.Count ? data.Rewards[i] : 0);
                }
            }

            quest.StartQuest();
        }
    }

    /// <summary>
    /// Returns how many quests ended as successes.
    /// </summary>
    public int CheckDayQuests()
    {
        int successes = 0;

        foreach (BaseDailyQuest quest in CurrentQuests)
        {
            if (quest.CheckIfCompleted())
            {
                successes++;
                PlayerStats.Me.ChangeCash(quest.Data.Rewards.ElementAtOrDefault(0), PlayerStats.CashType.CREDIT);
                LanleTix.TemporalSingleton<SkillSystem>.Me.SkillPoints += quest.Data.Rewards.ElementAtOrDefault(1);
            }

            quest.EndQuest();
        }

        return successes;
    }
}
