/*
 * After each finished order, looks at every component of the dish. Completed is set to true if any
 * component with a positive temperature weight has a final temperature score not exactly equal to
 * 1. Zero-weight components never trigger it.
 */
using System.Linq;

using Recipes;

namespace CS.DailyQuests
{
    public class PrefectTemperatureQuest : BaseDailyQuestWithOnOrderFinishedCheck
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
                Any(d => d.temperatureScoreWeight > 0 && d.finalTemperatureScore != 1))
            {
                Completed = true;
            }
            base.CheckQuestOnOrderFinished(rh);
        }


    }
}
