/*
 * The score of one served dish: which recipe it was, the day and time it was served, how long it
 * took, the scores of its timing, quality and components, its stars and mistakes, and what it
 * earned: income, tip, profit, fame, experience, and whether a refund is due.
 */
using System.Collections.Generic;

namespace Recipes
{
    public class RecipeScoreData
    {
        public int ID;
        public int dayNum;
        public float serveTime;
        public float time;
        public int stars;
        public List<ComponentDetailedScore> dishComponentsScores = new List<ComponentDetailedScore>();
        public bool failed;
        public bool unhealthlyObject;
        public float realizationScore;
        public float QualityScore;
        public float finalScore;
        public RecipeMistakesData mistakes = new RecipeMistakesData();
        public bool refundConditionsFulfilled;
        public bool refundNeeded;
        public float dishIncome;
        public float tip;
        public float profit;
        public int fameDelta;
        public float expDelta;
        public int containerCost;
        public bool scoredByCritic;

        public RecipeScoreData(Recipe recipe)
        {
            ID = recipe.ID;
        }
    }
}
