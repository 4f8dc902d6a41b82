/*
 * Fails on the first RepairMode.OnRepair event, whatever int it carries, then unsubscribes from
 * that static event.
 */

namespace CS.DailyQuests
{
    public class NoRepairsQuest : InverseCompletionDailyQuest
    {       
        public override void StartQuest()
        {            
            RepairMode.OnRepair += CheckCompletion;
            base.StartQuest();
        }

        public override void EndQuest()
        {
            RepairMode.OnRepair -= CheckCompletion;
        }

        void CheckCompletion(int a)
        {
            Completed = true;
            RepairMode.OnRepair -= CheckCompletion;
        }

    }
}
