/*
 * After each finished order, looks at every component of the dish. Completed is set to true if any
 * component with a positive taste weight has a final taste score not exactly equal to 1.
 * Components with zero weight are skipped, and 0.999 does not count as 1.
 */
using System.Linq;

using Recipes;

namespace CS.DailyQuests
{
    public class PerfectTasteQuest : BaseDailyQuestWithOnOrderFinishedCheck
    {
        public override void StartQuest()
        {
            base.StartQuest();
        }

        protected override void CheckQuestOnOrderFinished(RecipeScoreData rh)
        {
            if(rh.
                dishComponentsScores.
                Select(scoresData=>scoresData.ComponentBasicData).
                Any(d => d.tasteScoreWeight > 0 && d.finalTasteScore != 1))
            {
                Completed = true;
            }

            base.CheckQuestOnOrderFinished(rh);
        }
    }
}
