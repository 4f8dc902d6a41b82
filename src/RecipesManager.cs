/*
 * The classic kitchen's recipes: those unlocked, those offered today, those being cooked and those
 * pinned by the player. It works while active.
 */
using System.Collections.Generic;
using LanleTix;

public class RecipesManager : TemporalSingleton<RecipesManager>
{
    public bool active;
    public List<Recipe> unlockedRecipes = new List<Recipe>();
    public List<Recipe> forThisDayRecipes = new List<Recipe>();
    public List<Recipe> currentRecipes = new List<Recipe>();
    public List<Recipe> pinnedRecipeTemplates = new List<Recipe>();

    public void UnlockRecipe(Recipe recipe)
    {
        if (!unlockedRecipes.Contains(recipe))
        {
            unlockedRecipes.Add(recipe);
        }
    }

    /// <summary>
    /// Today's recipes are the unlocked ones; they are only rebuilt when empty unless forced.
    /// </summary>
    public void RefreshRecipesLists(bool forceRefresh)
    {
        if (forceRefresh || forThisDayRecipes.Count == 0)
        {
            forThisDayRecipes = new List<Recipe>(unlockedRecipes);
        }
    }

    public void OnNewGameStart()
    {
        currentRecipes.Clear();
        pinnedRecipeTemplates.Clear();
        RefreshRecipesLists(forceRefresh: true);
    }
}
