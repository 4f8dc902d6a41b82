/*
 * The player's cash, fame, fame level and experience level, kept across scene loads, with the day
 * number, the dishes served, what was earned today: cash by type, fame and cooking points, and the
 * milestones achieved. Cash, fame, the levels and the day number are saved, and a default save sets them.
 */
using System.Collections.Generic;
using System;
using LanleTix;
using Recipes;
using UnityEngine;

public class PlayerStats : Singleton<PlayerStats>, ISaveable
{
    public bool SaveInDefaultSave => false;

    public int SavePriority => 0;

    public float LastExpenseTime { get; private set; } = float.MinValue;

    public enum CashType
    {
        CREDIT,
        TRADE
    }

    public enum Milestones
    {
        DirtyKitchenAtEndDay
    }

    public int fame;
    public int fameLevel;
    public int expLevel;

    public float Cash { get; private set; }
    public int DayNum { get; set; }
    public List<RecipeScoreData> recipesHistory = new List<RecipeScoreData>();
    public Dictionary<CashType, float> DailyCash { get; } = new Dictionary<CashType, float>();
    public float DailyFame { get; private set; }
    public float DailyCP { get; private set; }

    public HashSet<Milestones> AchievedMilestones { get; } = new HashSet<Milestones>();

    public event Action<int> FameLevelChanged;
    public event Action<float> OnFameChange;
    public event Action OnCashChanged;

    protected override void Init()
    {
        Game.SaveLoadManager.RegisterToSave(this);
    }

    public ISavePack SaveYourself()
    {
        return new PlayerStatsSave { cash = Cash, fame = fame, fameLevel = fameLevel, expLevel = expLevel, dayNum = DayNum };
    }

    public class PlayerStatsSave : ISavePack
    {
        public float cash;
        public int fame;
        public int fameLevel;
        public int expLevel;
        public int dayNum;

        public void AfterLoad()
        {
            Me.fame = fame;
            Me.fameLevel = fameLevel;
            Me.expLevel = expLevel;
            Me.DayNum = dayNum;
            Me.ForceSetCash(cash);
        }
    }

    public void ForceSetCash(float cash)
    {
        Cash = cash;
        OnCashChanged?.Invoke();
    }

    public void ChangeCash(float amount, CashType cashType)
    {
        Cash += amount;
        if (amount < 0f)
            LastExpenseTime = Time.unscaledTime;
        DailyCash[cashType] = (DailyCash.TryGetValue(cashType, out float daily) ? daily : 0f) + amount;
        OnCashChanged?.Invoke();
    }

    /// <summary>
    /// Listeners get the change, negative for a loss. The fame counts from the start of the fame
    /// level; once it reaches the next level's start the player moves up to it.
    /// </summary>
    public void ChangeFame(float delta)
    {
        fame += (int)delta;
        DailyFame += delta;
        OnFameChange?.Invoke(delta);

        FameLevelInfo next = Constants.Me.GetFameLevelInfo(fameLevel + 1);
        int levelFame = next.minFame - Constants.Me.GetFameLevelInfo(fameLevel).minFame;
        if (next.level > fameLevel && fame >= levelFame)
        {
            fame -= levelFame;
            fameLevel = next.level;
            FameLevelChanged?.Invoke(fameLevel);
        }
    }

    public void AddCookingPoints(float points)
    {
        DailyCP += points;
    }

    public float GetRecipeProfit(Recipe recipe)
    {
        return recipe.price;
    }

    /// <summary>
    /// Two percent of the dish's income for each half star.
    /// </summary>
    public float GetRecipeTip(RecipeScoreData scoreData)
    {
        return scoreData.dishIncome * scoreData.stars / 50f;
    }

    /// <summary>
    /// The recipe's fame is earned in full at five stars; fewer than half the stars lose fame.
    /// </summary>
    public float GetFameDelta(Recipe recipe, int stars, bool atLeastOneIngredient)
    {
        return recipe.fame * (stars - 5) / 5f;
    }

    public float GetExpDelta(Recipe recipe, int stars)
    {
        return recipe.exp * stars / 10f;
    }

    public void AchieveMilestone(Milestones milestone)
    {
        AchievedMilestones.Add(milestone);
    }

    public void ResetDailyStats()
    {
        DailyCash.Clear();
        DailyFame = 0f;
        DailyCP = 0f;
    }

    /// <summary>
    /// A new game starts at fame level 0 with no fame, no experience and no days played.
    /// </summary>
    public void OnNewGameStart()
    {
        fame = 0;
        fameLevel = 0;
        expLevel = 0;
        DayNum = 0;
        recipesHistory.Clear();
    }

    /// <summary>
    /// Moves to the level and the fame at which it begins.
    /// </summary>
    public void ChangeFameLevel(FameLevelInfo levelInfo, bool triggerEvent, bool setMaxFame)
    {
        fameLevel = levelInfo.level;
        fame = levelInfo.minFame;

        if (triggerEvent)
        {
            FameLevelChanged?.Invoke(fameLevel);
        }
    }
}
