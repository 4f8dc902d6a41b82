/*
 * The pizza quests in play: completing a quest counts it for the day and tells the listeners, and
 * rerolling one tells them too. The daily count starts again each day.
 */
using System;

namespace Pizza
{
    public class QuestsManager
    {
        public int CompletedToday { get; private set; }

        public event Action<PizzaQuest> QuestCompleted;

        public event Action<PizzaQuest> QuestRerolled;

        public void CompleteQuest(PizzaQuest quest)
        {
            CompletedToday++;
            QuestCompleted?.Invoke(quest);
        }

        public void RerollQuest(PizzaQuest quest)
        {
            QuestRerolled?.Invoke(quest);
        }

        public void ResetDailyCounter()
        {
            CompletedToday = 0;
        }
    }
}
