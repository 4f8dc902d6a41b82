/*
 * Fails on the first refund raised by the kitchen's final window. The handler sets the inverse
 * flag and unsubscribes, so later refunds change nothing.
 */

using CS.GUI;

namespace CS.DailyQuests
{
    public class NoRefundsQuest : InverseCompletionDailyQuest
    {
        public override void StartQuest()
        {
            //subscribe to OnRefund
            GUIKitchen.Me.finalWindow.OnRefund += FailRefund;
            base.StartQuest();
        }

        void FailRefund()
        {
            Completed = true;
            GUIKitchen.Me.finalWindow.OnRefund -= FailRefund;
        }
    }
}
