/*
 * The classic kitchen's recipes: those unlocked, those offered today, those being cooked and those
 * pinned by the player. It works while active. During a started career day today's recipes are
 * ordered one at a time and an open order's time runs; against the clock, an order whose time has
 * run out is served as failed. A served dish closes its order, earns its cooking points, goes into
 * the player's history and is announced; so is a recipe upgrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanleTix;
using Recipes;
using Recipes.Scoring;
using UnityEngine;

public class RecipesManager : TemporalSingleton<RecipesManager>
{
    public bool active;
    public bool disallowRecipeTrigger;
    public List<Recipe> unlockedRecipes = new List<Recipe>();
    public List<Recipe> forThisDayRecipes = new List<Recipe>();
    public List<Recipe> currentRecipes = new List<Recipe>();
    public List<Recipe> pinnedRecipeTemplates = new List<Recipe>();

    public event Action<RecipeScoreData> OnRecipeEnd;
    public event Action OnRecipeUpgrade;

    public float ServeTime => Time.time;

    /// <summary>
    /// The configured time for the recipe, in seconds; 0 for an unknown recipe.
    /// </summary>
    public float GetRecipeEstimatedTime(int recipeID)
    {
        return Game.Configurations.Common.Recipes.AllRecipes.FirstOrDefault(recipe => recipe.ID == recipeID)?.EstimatedTime ?? 0f;
    }

    /// <summary>
    /// Scores the dish served in the container, pays its profit, changes the fame and records it.
    /// </summary>
    public RecipeScoreData ServeRecipe(Recipe recipe, Container container, bool failed = false)
    {
        RecipeScoreData scoreData = RecipeScoreCalculator.CalculateRecipeScore(recipe, container, failed, refundUnlocked: GameManager.Me.GameState == GameState.Career);
        currentRecipes.Remove(recipe);
        PlayerStats.Me.ChangeCash(scoreData.profit, PlayerStats.CashType.CREDIT);
        PlayerStats.Me.ChangeFame(scoreData.fameDelta);
        PlayerStats.Me.AddCookingPoints(scoreData.expDelta);
        EndRecipe(scoreData);
        if (scoreData.refundNeeded)
        {
            CS.GUI.GUIKitchen.Me.finalWindow.Show(scoreData);
        }
        return scoreData;
    }

    public void EndRecipe(RecipeScoreData scoreData)
    {
        PlayerStats.Me.recipesHistory.Add(scoreData);
        OnRecipeEnd?.Invoke(scoreData);
    }

    public void UpgradeRecipe(Recipe recipe)
    {
        OnRecipeUpgrade?.Invoke();
    }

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

    private void Update()
    {
        if (!active || GameManager.Me.GameState != GameState.Career || !Game.CurrentGameService.DayFlow.IsDayStarted)
        {
            return;
        }

        if (currentRecipes.Count == 0)
        {
            RefreshRecipesLists(forceRefresh: false);
            if (forThisDayRecipes.Count > 0)
            {
                forThisDayRecipes[0].currentTime = 0f;
                currentRecipes.Add(forThisDayRecipes[0]);
                forThisDayRecipes.RemoveAt(0);
            }
        }

        foreach (Recipe recipe in currentRecipes.ToList())
        {
            recipe.currentTime += Time.deltaTime;
            if (Game.CurrentClassicGameService.StandardTime.IsRecipeTimeConstrained == true && recipe.currentTime > recipe.EstimatedTime + Constants.Me.GetFameLevelInfo(PlayerStats.Me.fameLevel).recipeBackupTime)
            {
                ServeRecipe(recipe, null, failed: true);
            }
        }
    }

    public void OnNewGameStart()
    {
        currentRecipes.Clear();
        pinnedRecipeTemplates.Clear();
        RefreshRecipesLists(forceRefresh: true);
    }
}
