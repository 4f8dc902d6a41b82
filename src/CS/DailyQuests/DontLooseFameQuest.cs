/*
 * Fails on any loss of fame. Under inverse completion, Completed set to true means failure, and a
 * Completed value that stays false counts as success when the quest is checked.
 */

namespace CS.DailyQuests
{
    /// <summary>
    /// DontLooseFameQuest - quest fails when player looses any fame.
    /// </summary>
    public class DontLooseFameQuest : InverseCompletionDailyQuest
    {
        /// <summary>
        /// StartQuest()- begins the quest.
        /// </summary>
        public override void StartQuest()
        {
            // Only a negative value passed with OnFameChange counts, so gains and zero leave the
            // quest untouched.
            PlayerStats.Me.OnFameChange += CheckCompletionOnFameChange;
            base.StartQuest();
        }

        public override void EndQuest()
        {
            PlayerStats.Me.OnFameChange -= CheckCompletionOnFameChange;
        }

        /// <summary>
        /// CheckCompletionOnFameChange(float fame)
        /// - if player looses fame - quest fails and will be canceled
        /// </summary>
        void CheckCompletionOnFameChange(float fame)
        {
            //if fame is negative
            if (fame < 0)
            {
                //complete the quest - inverted
                Completed = true;

                // Unsubscribes after the first loss; the failure flag stays set for the rest of
                // the quest.
                PlayerStats.Me.OnFameChange -= CheckCompletionOnFameChange;
            }            
        }
    }
}
