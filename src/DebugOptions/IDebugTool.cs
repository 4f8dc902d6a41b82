/*
 * A panel that the debug tool lists under its name.
 */
namespace DebugOptions
{
    public interface IDebugTool
    {
        string DebugName { get; }
    }
}
