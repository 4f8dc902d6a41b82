/*
 * The classic kitchen's clock, which also holds whether recipes run against the clock; null until
 * the player has chosen. Listeners are told when the choice changes. A career day lasts DayLength
 * seconds of running time and then ends. The choice is saved, and a loaded decline switches the
 * recipe-time perks and skills off again once the whole save is applied.
 */
using System;

public class StandardTimeManager : DateTimeTimeManager
{
    public float DayLength = 1200f;

    public float DayTime { get; private set; }

    public override void PrepareNextDay()
    {
        base.PrepareNextDay();
        DayTime = 0f;
    }

    public override void UpdateDayTime(float timeInRealSecondsSinceLastCheck)
    {
        DayTime += timeInRealSecondsSinceLastCheck;
        if (DayTime >= DayLength && GameManager.Me.GameState == GameState.Career)
        {
            Game.CurrentGameService.DayFlow.EndDay();
        }
    }

    public bool? IsRecipeTimeConstrained { get; private set; }

    public event Action<bool?> RecipeTimeConstrainChanged;

    public void OnRecipeTimeConstrainChanged()
    {
        RecipeTimeConstrainChanged?.Invoke(IsRecipeTimeConstrained);
    }

    public void SetIsRecipeTimeConstrained(bool constrained)
    {
        IsRecipeTimeConstrained = constrained;
    }

    public override void ApplySaveData(TimeManagerSave timeManagerSave)
    {
        if (timeManagerSave is StandardTimeManagerSave save)
        {
            IsRecipeTimeConstrained = save.isRecipeTimeConstrained;
        }
    }

    protected override TimeManagerSave CreateSaveInstance()
    {
        return new StandardTimeManagerSave { isRecipeTimeConstrained = IsRecipeTimeConstrained };
    }

    public class StandardTimeManagerSave : TimeManagerSave, ILoadActionsHandler
    {
        public bool? isRecipeTimeConstrained;

        public void HandleAfterLoadAll()
        {
            if (isRecipeTimeConstrained != false)
            {
                return;
            }
            if (SkillSystem.TryGetPerkStatic(out ResetDishTimePerk resetDishTimePerk))
            {
                resetDishTimePerk.TryDisablePerk();
            }
            if (SkillSystem.TryGetPerkStatic(out TimeEnhancerPerk timeEnhancerPerk))
            {
                timeEnhancerPerk.TryDisablePerk();
            }
            if (SkillSystem.TryGetSkillStatic(out LongerRecipeTime longerRecipeTime))
            {
                longerRecipeTime.TryDisableSkill();
            }
            if (SkillSystem.TryGetSkillStatic(out LongerOvertime longerOvertime))
            {
                longerOvertime.TryDisableSkill();
            }
        }
    }
}
