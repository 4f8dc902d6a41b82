/*
 * A quest of the day that is checked again each time an order is finished.
 */
using Recipes;

namespace CS.DailyQuests
{
    public class BaseDailyQuestWithOnOrderFinishedCheck : BaseDailyQuest
    {
        public override void StartQuest()
        {
            base.StartQuest();
            RecipesManager.Me.OnRecipeEnd += CheckQuestOnOrderFinished;
        }

        public override void EndQuest()
        {
            RecipesManager.Me.OnRecipeEnd -= CheckQuestOnOrderFinished;
        }

        protected virtual void CheckQuestOnOrderFinished(RecipeScoreData rh)
        {
            CheckIfCompleted();
        }
    }
}
