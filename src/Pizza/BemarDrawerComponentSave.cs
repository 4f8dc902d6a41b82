/*
 * The saved drawer slot of a tray: the drawer preset, the slot in it, and whether it is attached.
 */
using System;

namespace Pizza
{
    [Serializable]
    public class BemarDrawerComponentSave : BemarComponentSave
    {
        public int DrawerPresetID;
        public int DrawerSpotID;
        public bool? IsAttachedToDrawer;

        public BemarDrawerComponentSave Set(BemarDrawerComponent drawer)
        {
            DrawerPresetID = drawer.DrawerPresetID;
            DrawerSpotID = drawer.DrawerSpotID;
            IsAttachedToDrawer = drawer.IsAttachedToDrawer;
            return this;
        }
    }
}
