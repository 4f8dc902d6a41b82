/*
 * The kitchen's interface: the input hints panel, and whether the side menus are hidden.
 */
using LanleTix;

namespace CS.GUI
{
    public class GUIKitchen : Singleton<GUIKitchen>
    {
        public GUITutorial tutorial;

        public bool SideMenusShouldBeHidden { get; set; }
    }
}
