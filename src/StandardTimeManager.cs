/*
 * The classic kitchen's clock, which also holds whether recipes run against the clock; null until
 * the player has chosen.
 */
public class StandardTimeManager : TimeManager
{
    public bool? IsRecipeTimeConstrained { get; private set; }

    public void SetIsRecipeTimeConstrained(bool constrained)
    {
        IsRecipeTimeConstrained = constrained;
    }
}
