/*
 * Stores a tray's drawer preset, its slot in that drawer, and whether it is attached to a drawer
 * at all. The values come from a save or from attach calls, and BemarBase uses them at start to
 * decide where the tray goes.
 */
using System;
using UnityEngine;

namespace Pizza
{
    public class BemarDrawerComponent: MonoBehaviour, IBemarComponent
    {
        public int DrawerPresetID { get; private set; }
        public int DrawerSpotID { get; private set; }
        /// <summary>
        /// Nullable: only true counts as attached to a drawer; both null and false mean it is not.
        /// </summary>
        public bool? IsAttachedToDrawer { get; private set; }

        public Type SaveType => typeof(BemarDrawerComponentSave);

        public BemarComponentSave SaveYourself()
        {
            return new BemarDrawerComponentSave().Set(this);
        }

        public void LoadData(BemarComponentSave savedData)
        {
            if (!(savedData is BemarDrawerComponentSave drawerComponentSave))
                return;

            DrawerPresetID = drawerComponentSave.DrawerPresetID;
            IsAttachedToDrawer = drawerComponentSave.IsAttachedToDrawer;
            DrawerSpotID = drawerComponentSave.DrawerSpotID;
        }

        /// <summary>
        /// With the default flag of null, the preset and slot are stored but the tray does not
        /// count as attached.
        /// </summary>
        public void AttachToDrawer(int drawerPresetID = 0, int drawerSpotID = 0, bool? isAttachedToDrawer = default)
        {
            DrawerPresetID = drawerPresetID;
            IsAttachedToDrawer = isAttachedToDrawer;
            DrawerSpotID = drawerSpotID;
        }

        public void DetachFromDrawer()
        {
            // Clears the slot values and marks the tray as explicitly not attached.
            DrawerPresetID = 0;
            IsAttachedToDrawer = false;
            DrawerSpotID = 0;
        }
    }
}
