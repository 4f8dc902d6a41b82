/*
 * Completes when the last N dishes were all served on one day within a time window. StartQuest
 * hooks CheckDishes to the recipe-end event. Each finished dish is then compared with the history
 * entry N places from the end of recipesHistory. Initialize must run first to set N and the
 * window.
 */
using Recipes;

namespace CS.DailyQuests
{
    /// <summary>
    /// DeliverDishesWithinTimeQuest - after delivering that many dishes within the time limit, complete the quest.
    /// </summary>
    public class DeliverDishesWithinTimeQuest : BaseDailyQuest
    {
        /// <summary>
        /// Dishes to deliver
        /// </summary>
        public int numberOfDishesToGiveOut;
        /// <summary>
        /// Time limit 
        /// </summary>
        public float timeInSeconds;

        /// <summary>
        /// StartQuest()- begins the quest.
        /// </summary>
        public override void StartQuest()
        {
            base.StartQuest();

            // Stays subscribed until the condition is met; CheckDishes removes itself once it
            // succeeds.
            WIUtils.TemporalSingleton<RecipesManager>.Me.OnRecipeEnd += CheckDishes;
        }

        public override void EndQuest()
        {
            WIUtils.TemporalSingleton<RecipesManager>.Me.OnRecipeEnd -= CheckDishes;
        }

        /// <summary>
        /// CheckDishes(RecipeScoreData last)
        /// - compares time of last dish with n-th dish from past
        /// </summary>
        private void CheckDishes(RecipeScoreData last)
        {
            bool val = true;

            var list = PlayerStats.Me.recipesHistory;

            //list.count >= numberOfDishes
            if(list.Count < numberOfDishesToGiveOut)
            {
                // With fewer than N recorded dishes there is no entry N back to compare against.
                return;
            }

            //get last n-nth score
            var cmpHistory = list[list.Count - numberOfDishesToGiveOut];

            //check the time
            if( last.dayNum == cmpHistory.dayNum &&
                last.serveTime - cmpHistory.serveTime <= timeInSeconds)
            {
                // Example: N=3, history count 5 → index 2, serve times 100 and 160, limit 60 → 60
                // ≤ 60 passes. A different day number never passes.
                WIUtils.TemporalSingleton<RecipesManager>.Me.OnRecipeEnd -= CheckDishes;
                Completed |= val;
            }
        }

        /// <summary>
        /// Init(DailyQuest dailyQuestData)
        /// - depending on quest data, initializes quests parametes.
        /// </summary>
        public override void Initialize(DailyQuest dailyQuestData)
        {
            base.Initialize(dailyQuestData);

            //quest params: NumberOfDishes (int), TimeInSeconds (float)
            numberOfDishesToGiveOut = dailyQuestData.IntParams[0];
            // Needs at least one int and one float param, or the indexing throws.
            timeInSeconds = dailyQuestData.FloatParams[0];            
        }

    }
}
