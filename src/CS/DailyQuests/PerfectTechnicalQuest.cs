/*
 * After each finished order, looks at every component of the dish. Completed is set to true if any
 * component with a positive technical weight has a final technical score not exactly equal to 1.
 * Zero-weight components are ignored, and the comparison is exact.
 */
using System.Linq;

using Recipes;

namespace CS.DailyQuests
{
    public class PerfectTechnicalQuest : BaseDailyQuestWithOnOrderFinishedCheck
    {
        public override void StartQuest()
        {
            base.StartQuest();
        }

        protected override void CheckQuestOnOrderFinished(RecipeScoreData rh)
        {
            if(rh.
                dishComponentsScores.
                Select(scoresdata=>scoresdata.ComponentBasicData).
                Any(d => d.technicalScoreWeight > 0 && d.finalTechnicalScore != 1))
            {
                Completed = true;
            }


            base.CheckQuestOnOrderFinished(rh);
        }
    }
}
