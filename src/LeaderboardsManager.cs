/*
 * Runs a leaderboards session for one recipe.
 */
using LanleTix;

public class LeaderboardsManager : TemporalSingleton<LeaderboardsManager>
{
    public Recipe CurrentRecipe { get; private set; }

    public void Init(Recipe recipe)
    {
        CurrentRecipe = recipe;
    }
}
