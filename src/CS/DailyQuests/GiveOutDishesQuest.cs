/*
 * Counts today's entries in recipesHistory, matched on dayNum against the player's DayNum, that
 * scored more than zero stars. The quest completes once that count reaches the target from
 * IntParams[0], and the same target is placed into the description.
 */

using System.Linq;

namespace CS.DailyQuests
{
    /// <summary>
    /// GiveOutDishesQuest - complete the quest after giving out X dishes.
    /// </summary>
    public class GiveOutDishesQuest : BaseDailyQuestWithOnOrderFinishedCheck
    {
        public int DishesToGiveOut;
        /// <summary>
        /// CheckIfCompleted()
        /// - check if the dishes ammout has completed the quest
        /// </summary>
        public override bool CheckIfCompleted()
        {
            //Completed if scored dishes count of the day is bigger or equal DishesToGiveOut
            var dishesForCurrentDay = PlayerStats.Me.recipesHistory.Where(d => d.dayNum == PlayerStats.Me.DayNum);           

            // The Where filter is lazy, so Count runs it against the history as it stands at this
            // call.
            if(dishesForCurrentDay != null)
            {
                // Example: target 3 and today's stars 2, 0, 1, 4 → three dishes have stars above
                // zero → completed. Zero-star dishes never count.
                Completed |= dishesForCurrentDay.Count(d=> d.stars > 0) >= DishesToGiveOut;
            }

            return base.CheckIfCompleted();
        }

        /// <summary>
        /// GetDescription()
        /// - returns final description of quest
        /// </summary>
        public override string GetDescription()
        {
            return string.Format(base.GetDescription(), DishesToGiveOut);
        }

        /// <summary>
        /// Initialize(DailyQuest dailyQuestData)
        /// - depending on quest data, initializes quests parametes.
        /// </summary>
        public override void Initialize(DailyQuest dailyQuestData)
        {
            // Needs at least one int param, or the indexing throws.
            base.Initialize(dailyQuestData);

            //quest params: DishesToGiveInTotal (int)
            DishesToGiveOut = dailyQuestData.IntParams[0];
        }        
    }
}
