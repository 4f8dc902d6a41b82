/*
 * The kitchen's interface: the input hints panel, the window of a served dish, the hover window,
 * the pouring report, the question popup, the money display, the fade behind windows, whether the
 * side menus are hidden, and the pause-menu block.
 */
using LanleTix;

namespace CS.GUI
{
    public class GUIKitchen : Singleton<GUIKitchen>
    {
        public GUIThrowProgressBar throwProgressBar;

        public GUITutorial tutorial;
        public Intercom intercom;
        public GUIFinalWindow finalWindow;
        public GUIHoverWindow hoverWindow;
        public GUIPizzaDecorateWindow pizzaDecorateWindow;
        public GUIPouring pouring;
        public GUIPopup defaultPopup;
        public GUIMoneyMonitor money;

        public FadeController FadeController { get; } = new FadeController();

        public bool SideMenusShouldBeHidden { get; set; }

        public void BlockPauseMenu(bool block)
        {
            Game.UIFacade.BlockPauseMenu(block);
        }
    }
}
