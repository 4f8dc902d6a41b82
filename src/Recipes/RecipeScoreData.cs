/*
 * The score of one served dish: which recipe it was, the day and time it was served, how long it
 * took, its stars and the scores of its components.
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

        public RecipeScoreData(Recipe recipe)
        {
            ID = recipe.ID;
        }
    }
}
