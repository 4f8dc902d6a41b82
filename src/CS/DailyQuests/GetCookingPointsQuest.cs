/*
 * Completes once the day's cooking points reach a target read from the quest data, and puts that
 * target into the description text.
 */

namespace CS.DailyQuests
{
    /// <summary>
    /// GetCookingPoinstQuest - after earning that many cooking points, complete the quest.
    /// </summary>
    public class GetCookingPointsQuest : BaseDailyQuest
    {
        /// <summary>
        /// CookingPointsTogain
        /// - ammount of cooking pounts to gain to complete qeust
        /// </summary>
        public float CookingPointsTogain;

        /// <summary>
        /// CheckIfCompleted()
        /// - checks if player has earned given ammount of cooking points
        /// </summary>
        public override bool CheckIfCompleted()
        {
            //Completed = true if DailyCP is bigger or equal CookingPointsTogain
            Completed |= PlayerStats.Me.DailyCP >= CookingPointsTogain;
            // The |= latches completion. Example: a target of 50 with DailyCP 49.5 stays open, and
            // 50 completes it. A later drop in DailyCP does not undo completion.
            return base.CheckIfCompleted();
        }

        /// <summary>
        /// GetDescription()
        /// - returns final description of quest
        /// </summary>
        public override string GetDescription()
        {
            // The base description is used as a format string, so its {0} placeholder receives the
            // target, e.g. 50.
            return string.Format(base.GetDescription(), CookingPointsTogain);
        }

        /// <summary>
        /// Initialize(DailyQuest dailyQuestData)
        /// - depending on quest data, initializes quests parametes.
        /// </summary>
        public override void Initialize(DailyQuest dailyQuestData)
        {
            // Needs at least one float param, or the indexing throws.
            base.Initialize(dailyQuestData);

            //quest params: CookingPoints (float)
            CookingPointsTogain = dailyQuestData.FloatParams[0];
        }
    }
}
