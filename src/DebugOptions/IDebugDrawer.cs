/*
 * A panel that draws its content with the immediate-mode GUI while the debug tool shows it.
 */
namespace DebugOptions
{
    public interface IDebugDrawer
    {
        void DrawContent();
    }
}
