/*
 * The kitchen's interface: the input hints panel, the window of a served dish, the hover window,
 * the pouring report, the question popup, whether the side menus are hidden, and the pause-menu
 * block.
 */
using LanleTix;

namespace CS.GUI
{
    public class GUIKitchen : Singleton<GUIKitchen>
    {
        public GUITutorial tutorial;
        public Intercom intercom;
        public GUIFinalWindow finalWindow;
        public GUIHoverWindow hoverWindow;
        public GUIPouring pouring;
        public GUIPopup defaultPopup;

        public bool SideMenusShouldBeHidden { get; set; }

        public void BlockPauseMenu(bool block)
        {
            Game.UIFacade.BlockPauseMenu(block);
        }
    }
}
