/*
 * Searches today's entries in recipesHistory for a dish that took longer than its recipe's
 * estimated time. While no such dish exists the quest completes. Because of the |=, a later
 * overtime dish does not undo that completion. Example: an estimate of 60 and a time of 61 count
 * as overtime.
 */
using System.Linq;


namespace CS.DailyQuests
{
    /// <summary>
    /// NoOvertimeDishesQuest - quest checks if there is any overtime dish yet. If not - marks quest as completed.
    /// Otherwise quest will be failed after cooking updated order.
    /// </summary>
    public class NoOvertimeDishesQuest : BaseDailyQuest
    {
        /// <summary>
        /// CheckIfCompleted - checks if quest is completed
        /// </summary>
        public override bool CheckIfCompleted()
        {
            bool val = PlayerStats.Me.recipesHistory.Any(d => d.dayNum == PlayerStats.Me.DayNum && d.time > RecipesManager.Me.GetRecipeEstimatedTime(d.ID));
            Completed |= !val;
            return base.CheckIfCompleted();
        }
    }
}
