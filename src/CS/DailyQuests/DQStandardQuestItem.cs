/*
 * Links a panel item to its daily quest and fills its text from the quest's formatted description.
 * The text is loaded at end of frame, once QuestData is set.
 */

using CS.Quests;

namespace CS.DailyQuests
{
    public class DQStandardQuestItem : QuestItem
    {
        public BaseDailyQuest QuestData { get; private set; }

        public void Init(BaseDailyQuest quest)
        {
            QuestData = quest;

            //Lang Reload
            Coroutines.StartWaitForEndOfFrame(() =>
            {
                ReloadDescription();
            });
        }

        /// <summary>
        /// The lang argument is not used; the text always comes from QuestData.GetDescription and
        /// is handed to the base method as its parameter.
        /// </summary>
        protected override void ReloadDescription(string lang = "English")
        {
            string newDescription = QuestData.GetDescription();
            base.ReloadDescription(newDescription);
        }
    }
}
