/*
 * The classic kitchen's clock, which also holds whether recipes run against the clock; null until
 * the player has chosen. Listeners are told when the choice changes.
 */
using System;

public class StandardTimeManager : TimeManager
{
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
}
