/*
 * Completes once DailyFame is above zero. The |= keeps it completed even if the day's fame later
 * falls to zero or below.
 */

namespace CS.DailyQuests
{
    /// <summary>
    /// GetSomeFameQuest - completes the quest after earning any fume.
    /// </summary>
    public class GetSomeFameQuest : BaseDailyQuest
    {
        /// <summary>
        /// CheckIfCompleted()
        /// - checks if DailyFame is not zero - any fame has been received.
        /// </summary>
        public override bool CheckIfCompleted()
        {
            //completed = 0 < PlayertStats.Me.DailyFame
            Completed |= (PlayerStats.Me.DailyFame > 0);
            return base.CheckIfCompleted();
        }
    }
}
