/*
 * Completes on the first recipe upgrade. The handler unsubscribes before setting Completed, so
 * later upgrades do nothing.
 */

namespace CS.DailyQuests
{
    public class UpgradeRecipeQuest : BaseDailyQuest
    {
        public override void StartQuest()
        {
            RecipesManager.Me.OnRecipeUpgrade += CompleteQuest;
            base.StartQuest();
        }

        void CompleteQuest()
        {
            RecipesManager.Me.OnRecipeUpgrade -= CompleteQuest;
            Completed = true;
        }
    }
}
