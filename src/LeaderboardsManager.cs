/*
 * Runs a leaderboards session for one recipe: its clock runs from the start until the dish is
 * served, with time penalties added, and then the results window shows the dish's scores with points of its final score
 * (1000 for a perfect dish) and the personal best from the platform's leaderboard, to which the
 * points are then submitted.
 */
using LanleTix;
using Recipes;
using UnityEngine;

public class LeaderboardsManager : TemporalSingleton<LeaderboardsManager>
{
    public static string recipeLeaderboardPrefix = "recipe_";

    public static float GameTime { get; private set; }

    private bool running;

    public Recipe CurrentRecipe { get; private set; }

    public void Init(Recipe recipe)
    {
        CurrentRecipe = recipe;
        GameTime = 0f;
        running = true;
        RecipesManager.Me.OnRecipeEnd += HandleRecipeEnd;
    }

    public void AddTimePenalty(float seconds)
    {
        GameTime += seconds;
    }

    private void Update()
    {
        if (running)
        {
            GameTime += Time.deltaTime;
        }
    }

    private void HandleRecipeEnd(RecipeScoreData scoreData)
    {
        running = false;
        RecipesManager.Me.OnRecipeEnd -= HandleRecipeEnd;
        int points = Mathf.RoundToInt(scoreData.finalScore * 1000f);
        Game.UIFacade.ShowLeaderboardsSummary(scoreData, CurrentRecipe, points);
        BC.GamingPlatforms.GamingPlatformManager.Leaderboards.SubmitScore(recipeLeaderboardPrefix + CurrentRecipe.ID, points);
    }

    public void RestartGame()
    {
        GameManager.Me.StartLeaderboards(GameManager.Me.KitchenID, CurrentRecipe);
    }
}
