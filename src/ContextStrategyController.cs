/*
 * Chooses the context actions offered to the player; UseUnscaledTime says whether it runs on
 * unscaled time, as the kitchen's time settings decide. CurrentContextRelation is the context the
 * player is in, or null. Execute runs the first strategy that applies to a source (the held
 * object's data, or null) and a destination object.
 */
using System.Collections.Generic;
using System.Linq;
using LanleTix;

public class ContextStrategyController : Singleton<ContextStrategyController>
{
    public bool UseUnscaledTime { get; set; }

    public ContextRelation CurrentContextRelation { get; set; }

    /// <summary>
    /// True while the player is in context mode.
    /// </summary>
    public bool IsCurrentContextMode { get; set; }

    /// <summary>
    /// True while the player controls a context action.
    /// </summary>
    public bool IsUseContextControll { get; set; }

    private readonly List<ContextStrategy> strategies = new List<ContextStrategy> { new Pizza.BemarFillProductContextStrategy() };

    public void Execute(ContextObjectData src, ContextObjectData dst)
    {
        strategies.FirstOrDefault(strategy => strategy.CanExecute(src, dst))?.Execute(src, dst);
    }
}
