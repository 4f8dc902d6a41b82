/*
 * Completes once enough of today's dishes reach a star threshold. Both the threshold and the
 * number of dishes come from the quest data. The description shows the threshold at half its
 * stored value.
 */
using System.Linq;

namespace CS.DailyQuests
{
    /// <summary>
    /// GiveOutDishWithScoreQuest - complete the quest after giving out X dishes with a given score.
    /// </summary>
    public class GiveOutDishWithScoreQuest : BaseDailyQuestWithOnOrderFinishedCheck
    {
        public int ScoreToGain;
        /// <summary>
        /// The default of 1 is overwritten by Initialize from IntParams[1].
        /// </summary>
        public int NoOfDishesToServe = 1;

        /// <summary>
        /// CheckIfCompleted()
        /// - check if dish of a proper score has been served, then if proper amount of dishes meets quest criteria.
        /// </summary>
        public override bool CheckIfCompleted()
        {
            //Completed if any dish has a specified score.
            var dishesForCurrentDay = PlayerStats.Me.recipesHistory.
                Where(d => d.dayNum == PlayerStats.Me.DayNum);

            if (dishesForCurrentDay != null)
            {
                // With a single dish required, Any stops at the first match; it gives the same
                // result as counting up to one.
                if (NoOfDishesToServe == 1)
                {
                    Completed |= dishesForCurrentDay.Any(d => d.stars >= ScoreToGain);
                }
                else
                {
                    // Example: threshold 6, two dishes required, today's stars 6, 8, 5 → two
                    // dishes at or above 6 → completed.
                    Completed |= dishesForCurrentDay.Count(d => d.stars >= ScoreToGain) >= NoOfDishesToServe;
                }
            }

            return base.CheckIfCompleted();
        }

        /// <summary>
        /// GetDescription()
        /// - returns final description of quest
        /// </summary>
        public override string GetDescription()
        {
            // Halves the stored threshold for display, e.g. 7 is shown as 3.5.
            return string.Format(base.GetDescription(), ScoreToGain*0.5f);
        }

        /// <summary>
        /// Initialize(DailyQuest dailyQuestData)
        /// - depending on quest data, initializes quests parametes.
        /// </summary>
        public override void Initialize(DailyQuest dailyQuestData)
        {
            base.Initialize(dailyQuestData);

            //quest params: ScoreToGain (int), NoOfDishesToServe (int)
            ScoreToGain = dailyQuestData.IntParams[0];
            // Needs at least two int params, or the indexing throws.
            NoOfDishesToServe = dailyQuestData.IntParams[1];
        }        
    }
}
