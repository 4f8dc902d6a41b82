/*
 * Spawn point that keeps its own list of held items. When its parent register handler is a
 * Container, it reports that container's recursive contents instead of its own list.
 */
using System.Collections.Generic;

namespace Spawnpoints
{
    class SpawnpointWithMovablesList : SpawnPoint
    {
        protected IMovableSpawnPointRegisterHandler parentMovableSpawnpoint;

        protected List<IMovable> registeredMovables = new List<IMovable>();

        public override void Awake()
        {
            // Resolved before base.Awake runs.
            parentMovableSpawnpoint = GetComponentInParent<IMovableSpawnPointRegisterHandler>();
            base.Awake();
        }

        public virtual List<IMovable> Movables
        {
            get
            {
                if (parentMovableSpawnpoint is Container parentContainer)
                {
                    return parentContainer.MovablesRecursive;
                }
                // Prunes destroyed Unity objects and items now owned by another point. Items with
                // no owner are kept.
                registeredMovables.RemoveAll(m => m == null || m.Equals(null));
                registeredMovables.RemoveAll(m => m.OwnerSpawnPoint != this && m.OwnerSpawnPoint != null);
                return registeredMovables;
            }
        }
        /// <summary>
        /// Default behaviour moves each item straight to this point, with no position search.
        /// </summary>
        public virtual void HandleMovables(List<IMovable> movablesList)
        {
            foreach (var movable in movablesList)
            {
                ActionsManager.Me.Move(movable, this, null, null, -1f);
            }
        }
    }
}
