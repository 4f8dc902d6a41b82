/*
 * Completes once the sum of all DailyCash values is above zero. The |= keeps it completed even if
 * the sum later drops back to zero or below.
 */
using System.Linq;


namespace CS.DailyQuests
{
    /// <summary>
    /// EarnSomeMoneyQuest - after earning any money quest will be completed.
    /// </summary>
    public class EarnSomeMoneyQuest : BaseDailyQuest
    {
        /// <summary>
        /// CheckIfCompleted()
        /// - checks if player has earned any money.
        /// </summary>
        public override bool CheckIfCompleted()
        {
            //Completed = true if cash is bigger then zero
            Completed |= (PlayerStats.Me.DailyCash.Sum(d => d.Value) > 0);
            return base.CheckIfCompleted();
        }
    }
}
