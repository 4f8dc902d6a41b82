/*
 * Moves a drawer between set positions and saves which position it is in. It registers with the
 * kitchen object container and the save system on Awake and removes itself on destroy. Saving
 * records the position index. Loading moves the drawer to that index without animation. Once every
 * save pack has loaded, it refreshes the frame's drawer spawn points and places items back on the
 * drawer's child spawn points.
 */
using System.Collections.Generic;

namespace Pizza
{
    public class BemarsDrawer : MoveBetweenTransforms, ISaveable
    {
        /// <summary>
        /// Position index 0 counts as locked in the stand.
        /// </summary>
        public bool IsLockedInStand => currentPositionIndex == 0;
        
        public bool SaveInDefaultSave => false; //because this will be restored (containers) after loading
        
        public int SavePriority => 0;
        
        
        private VirtualDrawer virtualDrawer;
        
        
        /// <summary>
        /// Must be called before ProcessVirtualDrawerState, which calls into virtualDrawer.
        /// </summary>
        public void Init(VirtualDrawer virtualDrawer) => this.virtualDrawer = virtualDrawer;
        
        public void ProcessVirtualDrawerState() => virtualDrawer.ProcessInput();

        protected override void Awake()
        {
            base.Awake();
            
            Game.KitchenServices?.ObjectContainer?.RegisterObject(this);
            Game.SaveLoadManager.RegisterToSave(this);
        }

        protected virtual void OnDestroy()
        {
            Game.KitchenServices?.ObjectContainer?.UnRegisterObject<BemarsDrawer>(this);
            Game.SaveLoadManager.UnregisterFromSave(this);
        }
        
        private void RepositionAttachedMovables()
        {
            // Each occupied child spawn point is emptied and its item is moved back onto the same
            // point. This redoes the registration against the refreshed spawn areas.
            SpawnPoint[] attachedPoints = GetComponentsInChildren<SpawnPoint>();
            foreach (SpawnPoint point in attachedPoints)
            {
                IMovable movable = point.spawn;
                if (movable == null) continue;
                
                point.UnregisterMovable();
                    
                LanleTix.Singleton<ActionsManager>.Me.Move(movable, point);
            }
        }

        public ISavePack SaveYourself() => new BemarsDrawerSave().Set(this);
        
        [System.Serializable]
        public class BemarsDrawerSave : ISavePack, ILoadActionsHandler
        {
            public int SavedPositionIndex;

            public void AfterLoad()
            {
                // The drawer is found through the object container rather than stored in the pack,
                // so the registered drawer receives the saved index.
                Game.KitchenServices.ObjectContainer?.GetObject<BemarsDrawer>()?.MoveToPositionImmediate(SavedPositionIndex);
            }

            public void BeforeSave() { }

            public bool BinaryData(out int id, out byte[] data)
            {
                // This pack offers no binary data.
                id = int.MinValue;
                data = null;
                return false;
            }

            public void DeserializeBinary(Dictionary<int, byte[]> data)
            { }

            public void HandleAfterLoadAll()
            {
                //update drawer spawnpoints based on loaded position 
                Game.KitchenServices.ObjectContainer?.GetObject<BemarsFrame>()?.UpdateDrawerSpawnPoints();
                
                //restore containers - avoid registering movables to wrong spawnpoints because of changing spawnpoint area
                Game.KitchenServices.ObjectContainer?.GetObject<BemarsDrawer>()?.RepositionAttachedMovables();
            }

            internal ISavePack Set(BemarsDrawer bemarsDrawer)
            {
                // Captures the drawer's current position index so AfterLoad can restore it.
                SavedPositionIndex = bemarsDrawer.currentPositionIndex;
                return this;
            }
        }
    }
}
