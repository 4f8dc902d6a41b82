/*
 * The window that tells about the hovered object.
 */
namespace CS.GUI
{
    public class GUIHoverWindow : GUIGenericWindow
    {
        public Clickable Shown { get; private set; }

        public void Show(Clickable clickable)
        {
            Shown = clickable;
        }
    }
}
