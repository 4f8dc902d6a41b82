/*
 * Reverses the meaning of Completed. Subclasses set it to true when the player does the forbidden
 * thing, and a check while it is still false finishes the quest item as a success.
 */

namespace CS.DailyQuests
{
    /// <summary>
    /// InverseCompletionDailyQuest - quest with inversed completion logic.
    /// Usefull with quests that needs some event subscribed to be fail.
    /// </summary>
    public class InverseCompletionDailyQuest : BaseDailyQuest
    {  
        /// <summary>
        /// Completed - changed to inverted completion value
        /// </summary>
        public override bool Completed
        {
            get
            {
                return base.Completed;
            }

            set
            {
                // Writes the completed field directly rather than going through the base setter.
                completed = value;
            }
        }

        /// <summary>
        /// CheckIfCompleted()
        /// - checks quest status
        /// </summary>
        public override bool CheckIfCompleted()
        {
            //if quest is not completed when quest is checked
            if (!Completed)
            {
                // UIRepresentation must already be assigned, as DisplayQuest does. Once the quest
                // has failed, the check returns false and leaves the item alone.
                UIRepresentation.FinishQuest();
                return true;
            }

            return false;
        }        
    }
}
