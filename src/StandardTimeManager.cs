/*
 * The classic kitchen's clock, which also holds whether recipes run against the clock; null until
 * the player has chosen. Listeners are told when the choice changes. A career day lasts DayLength
 * seconds of running time and then ends.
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
}
