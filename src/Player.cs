/*
 * The player in the kitchen; UseUnscaledDeltaTime says whether it moves on unscaled time, as the
 * kitchen's time settings decide.
 */
using LanleTix;

public class Player : TemporalSingleton<Player>
{
    public bool UseUnscaledDeltaTime { get; set; }
}
