/*
 * The pizza quests in play. The quests of a category are taken in the configured order: the first
 * one not completed is the category's active quest. Completing a quest counts it for the day,
 * remembers it as the last completed one, notifies the phone's quests view, tells the listeners
 * that it is completed and no longer active, and that the next quest of its category is active.
 * Each order given out counts toward the goal of every active quest whose gold stars it reaches, and
 * completes the quests whose goal it meets. Rerolling an active quest sets it behind the other quests
 * of its category, with its count started again, and tells the listeners as completing does. The
 * daily count starts again each day. A category's tier is the number of its completed quests
 * divided by the quests per tier, and the remainder its progress in that tier. The completed
 * quests and the day's count are saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pizza
{
    public class QuestsManager : ISaveable
    {
        public bool SaveInDefaultSave => false;

        public int SavePriority => 0;

        private readonly List<PizzaQuest> completedQuests = new List<PizzaQuest>();

        private readonly List<PizzaQuest> rerolledQuests = new List<PizzaQuest>();

        private readonly Dictionary<PizzaQuest, int> progress = new Dictionary<PizzaQuest, int>();

        public int CompletedToday { get; private set; }

        public PizzaQuest LastCompletedQuest { get; private set; }

        public IReadOnlyList<PizzaQuest> CompletedQuests => completedQuests;

        public event Action<PizzaQuest> QuestCompleted;

        public event Action<PizzaQuest> QuestRerolled;

        public event Action<PizzaQuest> QuestActivated;

        public event Action<PizzaQuest> QuestDeactivated;

        public void CompleteQuest(PizzaQuest quest)
        {
            CompletedToday++;
            completedQuests.Add(quest);
            LastCompletedQuest = quest;
            Game.KitchenServices.MobileNotifications?.Notify<GUI.PhoneUI.QuestsView>();
            QuestCompleted?.Invoke(quest);
            QuestDeactivated?.Invoke(quest);

            PizzaQuest next = GetActiveQuest(quest.Category);
            if (next != null)
            {
                QuestActivated?.Invoke(next);
            }
        }

        public void RerollQuest(PizzaQuest quest)
        {
            rerolledQuests.Remove(quest);
            rerolledQuests.Add(quest);
            progress.Remove(quest);
            QuestRerolled?.Invoke(quest);
            QuestDeactivated?.Invoke(quest);

            PizzaQuest next = GetActiveQuest(quest.Category);
            if (next != null)
            {
                QuestActivated?.Invoke(next);
            }
        }

        public int GetProgress(PizzaQuest quest)
        {
            return progress.TryGetValue(quest, out int count) ? count : 0;
        }

        public void CountCollectedOrder(PizzaOrder order, OrderSummaryData summary, PizzaBase pizza)
        {
            foreach (PizzaQuestCategory category in Game.Configurations.Pizza.Quests.AllQuests.Select(quest => quest.Category).Distinct().ToList())
            {
                PizzaQuest quest = GetActiveQuest(category);
                if (quest == null || quest.Goal <= 0 || summary.GetNumberOfGoldStars() < quest.MinGoldStars)
                {
                    continue;
                }

                progress[quest] = GetProgress(quest) + 1;
                if (progress[quest] >= quest.Goal)
                {
                    CompleteQuest(quest);
                }
            }
        }

        public void ResetDailyCounter()
        {
            CompletedToday = 0;
        }

        /// <summary>
        /// The first quest of the category not completed, those rerolled last in the order rerolled;
        /// null when every quest of the category is completed.
        /// </summary>
        public PizzaQuest GetActiveQuest(PizzaQuestCategory category)
        {
            return QuestsOf(category).Where(quest => !completedQuests.Contains(quest)).OrderBy(rerolledQuests.IndexOf).FirstOrDefault();
        }

        public bool IsCategoryCompleted(PizzaQuestCategory category)
        {
            return GetActiveQuest(category) == null;
        }

        public bool IsAllCategoriesCompleted()
        {
            return Game.Configurations.Pizza.Quests.AllQuests.All(completedQuests.Contains);
        }

        public int GetQuestCategoryTier(PizzaQuestCategory category)
        {
            return CompletedIn(category) / Game.Configurations.Pizza.Quests.Constants.GetCompletedQuestsPerTier(category);
        }

        public int GetQuestCategoryProgressInTier(PizzaQuestCategory category)
        {
            return CompletedIn(category) % Game.Configurations.Pizza.Quests.Constants.GetCompletedQuestsPerTier(category);
        }

        public ISavePack SaveYourself()
        {
            return new QuestsManagerSave { completedQuestIds = completedQuests.Select(quest => quest.Id).ToList(), completedToday = CompletedToday };
        }

        public class QuestsManagerSave : ISavePack
        {
            public List<int> completedQuestIds = new List<int>();
            public int completedToday;

            public void AfterLoad()
            {
                QuestsManager manager = Game.CurrentPizzaGameService.QuestsManager;
                manager.completedQuests.Clear();
                manager.completedQuests.AddRange(completedQuestIds.Select(id => Game.Configurations.Pizza.Quests.AllQuests.First(quest => quest.Id == id)));
                manager.LastCompletedQuest = manager.completedQuests.LastOrDefault();
                manager.CompletedToday = completedToday;
            }
        }

        private IEnumerable<PizzaQuest> QuestsOf(PizzaQuestCategory category)
        {
            return Game.Configurations.Pizza.Quests.AllQuests.Where(quest => quest.Category == category);
        }

        private int CompletedIn(PizzaQuestCategory category)
        {
            return completedQuests.Count(quest => quest.Category == category);
        }
    }
}
