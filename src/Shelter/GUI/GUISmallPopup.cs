/*
 * The shelter's small question popup, shown in the kitchen's question popup: a title with yes and
 * no, where yes calls the given action.
 */
using System;
using CS.GUI;

namespace Shelter.GUI
{
    public class GUISmallPopup
    {
        public bool IsActive => GUIKitchen.Me.defaultPopup.gameObject.activeSelf;

        public void OpenWindow(string titleKey, Action onYes)
        {
            GUIKitchen.Me.defaultPopup.Show(Localization.Get(titleKey), string.Empty, Localization.Get("yes"), Localization.Get("no"), onYes, null);
        }
    }
}
