/*
 * The drawer of a tray frame as the player works it: the preset of trays it shows, the slots that
 * trays took, and the toggle input that moves the drawer to its next position, after which the
 * frame's slots follow the drawer.
 */
using System.Collections.Generic;

namespace Pizza
{
    public class VirtualDrawer
    {
        private readonly BemarsDrawer drawer;
        private readonly HashSet<int> takenSpots = new HashSet<int>();

        public int CurrentPresetID { get; private set; }

        public VirtualDrawer(BemarsDrawer drawer)
        {
            this.drawer = drawer;
        }

        public void RegisterToSpawnPoint(int spotID)
        {
            takenSpots.Add(spotID);
        }

        public void ProcessInput()
        {
            if (Game.Input.Toggle.GetButtonDown())
            {
                drawer.MoveToNextPosition();
                Game.KitchenServices.ObjectContainer?.GetObject<BemarsFrame>()?.UpdateDrawerSpawnPoints();
            }
        }
    }
}
