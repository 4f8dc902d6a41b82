/*
 * The classic kitchen's clock, which also holds whether recipes run against the clock; null until
 * the player has chosen. Listeners are told when the choice changes. The choice is saved, and a
 * loaded decline switches the recipe-time perks and skills off again once the whole save is applied.
 */
using System;

public class StandardTimeManager : TimeManager, ISaveable
{
    public bool? IsRecipeTimeConstrained { get; private set; }

    public event Action<bool?> RecipeTimeConstrainChanged;

    public bool SaveInDefaultSave => false;

    public int SavePriority => 0;

    public void OnRecipeTimeConstrainChanged()
    {
        RecipeTimeConstrainChanged?.Invoke(IsRecipeTimeConstrained);
    }

    public void SetIsRecipeTimeConstrained(bool constrained)
    {
        IsRecipeTimeConstrained = constrained;
    }

    public ISavePack SaveYourself()
    {
        return new StandardTimeManagerSave { isRecipeTimeConstrained = IsRecipeTimeConstrained };
    }

    public class StandardTimeManagerSave : ISavePack, ILoadActionsHandler
    {
        public bool? isRecipeTimeConstrained;

        public void AfterLoad()
        {
            Game.CurrentClassicGameService.StandardTime.IsRecipeTimeConstrained = isRecipeTimeConstrained;
        }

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
