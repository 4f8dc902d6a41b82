/*
 * Completes once enough of today's dishes finished at least a given number of seconds under the
 * recipe's estimated time. The dish count and the seconds come from the quest data, and the
 * seconds are placed into the description.
 */
using System.Linq;


namespace CS.DailyQuests
{
    /// <summary>
    /// GiveOutDishWithTimeLeft - complete the quest after giving out X dishes with time left.
    /// </summary>
    public class GiveOutDishWithTimeLeft : BaseDailyQuestWithOnOrderFinishedCheck
    {
        public int DishesToGiveOut;
        public float TimeToSave;

        /// <summary>
        /// CheckIfCompleted()
        /// - check if dish has been served met  the time criteria, then if proper amount of dishes meets quest criteria.
        /// </summary>
        public override bool CheckIfCompleted()
        {
            //Completed if any dish has a specified time left.
            var dishesForCurrentDay = PlayerStats.Me.recipesHistory.
                Where(d => d.dayNum == PlayerStats.Me.DayNum).ToList();

            // With fewer dishes today than the target, the target can't be reached, so false is
            // returned before any per-dish work.
            if (dishesForCurrentDay.Count < DishesToGiveOut)
            {
                return false;
            }

            int succeedCount = 0;

            foreach (var history in dishesForCurrentDay)
            {
                // Time saved is the estimated time minus the actual time. Example: estimate 90,
                // actual 70, TimeToSave 15 → 20 ≥ 15 counts. A dish over its estimate gives a
                // negative value and never counts.
                if (RecipesManager.Me.GetRecipeEstimatedTime(history.ID) - history.time >= TimeToSave)
                {
                    succeedCount++;
                }
            }

            // The |= latches, so once completed the quest stays completed.
            Completed |= succeedCount >= DishesToGiveOut;

            return base.CheckIfCompleted();
        }

        /// <summary>
        /// GetDescription()
        /// - returns final description of quest
        /// </summary>
        public override string GetDescription()
        {
            return string.Format(base.GetDescription(), TimeToSave);
        }

        /// <summary>
        /// Initialize(DailyQuest dailyQuestData)
        /// - depending on quest data, initializes quests parametes.
        /// </summary>
        public override void Initialize(DailyQuest dailyQuestData)
        {
            base.Initialize(dailyQuestData);

            //quest params: DishesToGiveInTotal (int), SavedTime (float)
            DishesToGiveOut = dailyQuestData.IntParams[0];
            // Needs at least one int and one float param, or the indexing throws.
            TimeToSave = dailyQuestData.FloatParams[0];
        }        
    }
}
