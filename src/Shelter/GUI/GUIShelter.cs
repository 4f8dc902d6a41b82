/*
 * The shelter's interface: its small question popup.
 */
using LanleTix;

namespace Shelter.GUI
{
    public class GUIShelter : Singleton<GUIShelter>
    {
        public GUISmallPopup SmallPopup { get; } = new GUISmallPopup();
    }
}
