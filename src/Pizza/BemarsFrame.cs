/*
 * The frame that holds the trays' drawer. It registers with the kitchen object container, gives
 * its drawer the virtual drawer, passes the drawer input on while it is hovered, and lets the
 * drawer's slots take trays only while the drawer is pulled out of the stand. A tray put into a
 * slot is attached to the drawer at that slot, and taken out, detached from it; a tray that lies in
 * a slot in the kitchen starts in it.
 */

namespace Pizza
{
    public class BemarsFrame : Clickable
    {
        public bool CanBeMoved { get; set; } = true;

        public bool Pushable { get; set; } = true;

        private BemarsDrawer drawer;

        public VirtualDrawer VirtualDrawer { get; private set; }

        public override void Awake()
        {
            drawer = GetComponentInChildren<BemarsDrawer>();
            VirtualDrawer = new VirtualDrawer(drawer);
            drawer.Init(VirtualDrawer);
            SpawnPoint[] slots = drawer.GetComponentsInChildren<SpawnPoint>();
            for (int i = 0; i < slots.Length; i++)
            {
                int spot = i;
                slots[i].MovableRegistered += movable => (movable as BemarBase)?.BemarDarwer.AttachToDrawer(VirtualDrawer.CurrentPresetID, spot, true);
                slots[i].MovableUnregistered += movable => (movable as BemarBase)?.BemarDarwer.DetachFromDrawer();
            }
            UpdateDrawerSpawnPoints();
            Game.KitchenServices?.ObjectContainer?.RegisterObject(this);
        }

        public override void Start()
        {
            foreach (SpawnPoint slot in drawer.GetComponentsInChildren<SpawnPoint>())
            {
                BemarBase tray = slot.GetComponentInChildren<BemarBase>();
                if (tray != null)
                    slot.RegisterMovable(tray, false, false);
            }
        }

        public override void Update()
        {
            if (IsHovered)
                drawer.ProcessVirtualDrawerState();
        }

        private void OnDestroy()
        {
            Game.KitchenServices?.ObjectContainer?.UnRegisterObject(this);
        }

        public void UpdateDrawerSpawnPoints()
        {
            foreach (var point in drawer.GetComponentsInChildren<SpawnPoint>())
            {
                if (point.colliderToDisable != null)
                    point.colliderToDisable.enabled = !drawer.IsLockedInStand;
            }
        }
    }
}
