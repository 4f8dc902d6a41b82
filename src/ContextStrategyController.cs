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
    private ContextStrategy availableContext;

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

    private readonly List<ContextStrategy> strategies = new List<ContextStrategy> { new Pizza.BemarFillProductContextStrategy(), new PickUpContextStrategy() };

    /// <summary>
    /// Finds the strategy that applies to a source and a destination, by default the held and the
    /// hovered object's data, and keeps it as the available context.
    /// </summary>
    public bool IsAvailableContext(ContextObjectData src, ContextObjectData dst, ContextRelation relation = null)
    {
        src ??= Player.Me.ActiveMovable?.gameObject.GetComponent<ContextObjectData>();
        dst ??= Game.KitchenServices.KitchenInput.CurrentHovered?.GetComponent<ContextObjectData>();
        availableContext = src != null && dst != null ? strategies.FirstOrDefault(strategy => strategy.CanExecute(src, dst)) : null;
        return availableContext != null;
    }

    public bool CanExecuteAvailableContext()
    {
        return availableContext != null;
    }

    public bool CanExecuteContextOnContainer(Container container)
    {
        return IsAvailableContext(null, container.GetComponent<ContextObjectData>());
    }

    public void Execute(ContextObjectData src, ContextObjectData dst)
    {
        strategies.FirstOrDefault(strategy => strategy.CanExecute(src, dst))?.Execute(src, dst);
    }
}
