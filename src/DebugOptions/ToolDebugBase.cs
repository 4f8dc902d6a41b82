/*
 * Shared base for these debug panels: subclasses supply a name, a state and their drawing, and
 * menu availability defaults to off.
 */

namespace DebugOptions
{
    public abstract class ToolDebugBase : IDebugTool, IDebugDrawer, IContentDebugOptions
{
    public abstract void DrawContent();


    public virtual bool AvailableInMenu => false;

    public abstract GameState ContentState { get; }

    public abstract string DebugName { get; }
}
}
