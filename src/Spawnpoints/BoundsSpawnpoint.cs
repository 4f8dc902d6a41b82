/*
 * Finds a free, non-overlapping spot inside a four-cornered area for each item dropped onto it,
 * then moves the item there through a temporary spawn point placed at that spot. A click passes
 * the player's held item to DetermineWhatToDoWithMovable, which breaks baking forms into their
 * cakes and containers into their contents, then places each one in turn. CheckMove runs the same
 * search without moving anything and parks WhereTo at the result. CalculatePossibleDestination
 * first tries spots beside items with the same AssetId, then falls back to a row-by-row scan from
 * corner 0. Spots chosen in one batch go into a shared list of reserved bounds, so later items in
 * that batch avoid them.
 */
using Baking;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanleTix;

namespace Spawnpoints
{
    class BoundsSpawnpoint : SpawnpointWithMovablesList
    {
        /// <summary>
        /// Gap in world units kept between an existing item and a neighbour placed beside it.
        /// </summary>
        [SerializeField]
        protected float objectSeperation = .01f;
        /// <summary>
        /// Corners of the area, walked in order as a closed polygon. Corner 0 is where the scan
        /// starts. The 1→2 and 2→3 edges end the scan, so with fewer than four corners the scan
        /// stops after a single test.
        /// </summary>
        [SerializeField]
        protected Transform[] spawnpointEdges = new Transform[4];

        /// <summary>
        /// Added to every computed position so that the temporary point and WhereTo keep the same
        /// height above the base that WhereTo had in the scene.
        /// </summary>
        protected float whereToYOffset;
        /// <summary>
        /// Never reports busy, so the only reason to refuse an item is that no spot is found.
        /// </summary>
        public override bool IsBusy
        {
            get => false;
            protected set => base.IsBusy = value;
        }

        /// <summary>
        /// When this sits under a movable that has a register handler, the offset is measured from
        /// that movable, so it stays relative to the carrier. For example, WhereTo at y 1.2 over a
        /// parent at 1.0 gives an offset of 0.2.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            var movableParent = GetComponentInParent<IMovable>();
            if (parentMovableSpawnpoint != null && movableParent != null)
            {
                whereToYOffset = WhereTo.position.y -  movableParent.gameObject.transform.position.y;
            }
            else
            {
                whereToYOffset = WhereTo.position.y - transform.position.y;
            }
            // Keeps Movables in step with registrations. Both handlers ignore duplicates and
            // missing entries.
            MovableRegistered += OnMovableRegistered;
            MovableUnregistered += OnMovableUnRegistered;
        }

        private void OnMovableUnRegistered(IMovable movable)
        {
            if (Movables.Contains(movable))
            {
                Movables.Remove(movable);
            }
        }

        private void OnMovableRegistered(IMovable movable)
        {

            if (!Movables.Contains(movable))
            {
                Movables.Add(movable);
            }
        }

        /// <summary>
        /// Does nothing in context, repair or mop mode, when the owner is disabled, or when the
        /// hand is empty.
        /// </summary>
        public override void OnLeftClick()
        {
            if (ContextStrategyController.Me.IsCurrentContextMode
                || RepairMode.Me.IsActive || Mop.IsActive)
                return;

            if (!OwnerDisabled)
            {
                if (Player.Me.ActiveMovable != null)
                {
                    DetermineWhatToDoWithMovable(Player.Me.ActiveMovable, null);
                }
            }
        }

        /// <summary>
        /// A null item returns null without firing the event. Ownership is cleared only for an item
        /// owned here, but the collider is re-enabled and the event fires either way.
        /// </summary>
        public override IMovable UnregisterMovable(IMovable what, bool stayInHand = false)
        {
            if (what == null)
            {
                return null;
            }
            spawn = null;
            if (what.OwnerSpawnPoint == this)
            {
                what.UnRegisterFromSpawnPoint();
                what.Owner = null;
                // Must run before OwnerSpawnPoint is nulled so that PreviousSpawnPoint records
                // this point.
                what.PreviousSpawnPoint = what.OwnerSpawnPoint;
                what.OwnerSpawnPoint = null;
                if (parentSpawnPoint != null)
                {
                    parentSpawnPoint.UnregisterMovable(what, stayInHand);
                }
                if (what.PhysicsEnabled)
                {
                    what.PhysicsController.OnUnregisterFromSpawnPoint(this);
                }
                if (!string.IsNullOrEmpty(onUnregisterMovableSound))
                {
                    DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransformAndForget(
                        onUnregisterMovableSound,
                        transform,
                        1,
                        null,
                        onUnregisterMovableSoundDelay
                    );
                }
            }
            if (colliderToDisable != null)
            {
                colliderToDisable.enabled = true;
            }

            InvokeOnMovableUnregistered(what);
            return what;
        }


        /// <summary>
        /// The search also avoids the boxes already in boundsToCheckAgainst. On success the chosen
        /// box is appended so the next call in the same batch treats it as occupied. movePos stays
        /// zero on failure.
        /// </summary>
        protected virtual bool CheckMovableAndAddBoundsToList(IMovable movableToCheck, List<MovableBounds> boundsToCheckAgainst, out Vector3 movePos)
        {
            movePos = Vector3.zero;
            if (SpawnPoint.CheckDestination(movableToCheck, this, false))
            {
                Bounds destinationMovableBounds;
                bool toMove = false;
                movePos = CalculatePossibleDestination(movableToCheck, out toMove, out destinationMovableBounds, boundsToCheckAgainst);
                if (toMove)
                {
                    boundsToCheckAgainst.Add(new MovableBounds()
                    {
                        movable = movableToCheck,
                        bounds = new Bounds(movePos, destinationMovableBounds.size)
                    });
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lifts the result by whereToYOffset and moves the item to a temporary spawn point created
        /// for that position and this spawnpoint.
        /// </summary>
        private void HandleMove(IMovable what, Vector3 where, OnMoveEndCallback onSuccess = null)
        {
            HandleMovableBeforePick(what);
            ActionsManager.Me.Move(what, SpawnPoint.CreateTemporarySpawnPointDestroyedOnRegisterMovable(where + new Vector3(0, whereToYOffset, 0), this),
                    onSuccess, null,
                    -1f);
        }
        private void HandleMovableBeforePick(IMovable movable)
        {
            movable.PhysicsController?.Detach();
            if (movable is Cake cake)
            {
                cake.OnPick(this);
            }
        }
        /// <summary>
        /// Each item reserves its spot before the next one is checked, so a batch cannot overlap
        /// itself before any item has arrived. Each item registers here when its move ends, with
        /// copy and pay both false.
        /// </summary>
        public override void HandleMovables(List<IMovable> movablesList)
        {
            List<MovableBounds> boundsToCheckAgainst = new List<MovableBounds>();
            foreach (var movable in movablesList)
            {
                if (CheckMovableAndAddBoundsToList(movable, boundsToCheckAgainst, out Vector3 movePos))
                {
                    HandleMove(movable, movePos, new OnMoveEndCallback(() => RegisterMovable(movable, false, false)));
                }
            }
        }

        /// <summary>
        /// For a form, empty slots are skipped, and so are stacks whose top cake is blocked by an
        /// item. Cakes are moved without a register callback. The callback is forwarded only in the
        /// base case.
        /// </summary>
        protected override void DetermineWhatToDoWithMovable(IMovable movable, OnMoveEndCallback callback)
        {
            if (movable is IBakingForm movableBakingForm)
            {
                List<MovableBounds> boundsToCheckAgainst = new List<MovableBounds>();
                foreach (var doughSlot in movableBakingForm.DoughSlots)
                {
                    if (doughSlot.CurrentCake == null || doughSlot.CurrentCake.StackingComponent.StackTopCake.StackingComponent.StackBlockedByItem) continue;

                    var cake = doughSlot.CurrentCake;

                    if (CheckMovableAndAddBoundsToList(cake, boundsToCheckAgainst, out Vector3 movePos))
                    {
                        HandleMove(cake, movePos);
                    }
                }
                return;
            }
            else if (movable is Container movableContainer)
            {
                HandleMovables(movableContainer.MovablesRecursive);
                return;
            }

            base.DetermineWhatToDoWithMovable(movable, callback);
        }

        /// <summary>
        /// Returns true at the first item that fits and checks none after it. The reservations are
        /// local, so nothing stays reserved afterwards.
        /// </summary>
        private bool CheckIfAnyMovableCanFit(List<IMovable> movableList)
        {
            List<MovableBounds> boundsToCheckAgainst = new List<MovableBounds>();
            foreach (var movable in movableList)
            {
                if (CheckMovableAndAddBoundsToList(movable, boundsToCheckAgainst, out Vector3 movePos))
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheckBoundsIntersection(Bounds temporary, List<MovableBounds> checkAgainst)
        {
            return CheckIfIntersectsAnyBounds(checkAgainst.Select(reg => reg.bounds), temporary, out _);
        }

        /// <summary>
        /// Takes each axis separately. For example, corners (0,0,0) and (2,0,1) give max (2,0,1)
        /// and min (0,0,0).
        /// </summary>
        protected static void GetMaxMinPositions(Vector3[] edges, out Vector3 maxPositions, out Vector3 minPositions)
        {
            maxPositions = new Vector3();
            maxPositions.x = edges.Max(data => data.x);
            maxPositions.y = edges.Max(data => data.y);
            maxPositions.z = edges.Max(data => data.z);
            minPositions = new Vector3();
            minPositions.x = edges.Min(data => data.x);
            minPositions.y = edges.Min(data => data.y);
            minPositions.z = edges.Min(data => data.z);
        }

        /// <summary>
        /// A point counts as inside only when every edge, including the wrap from the last corner
        /// to the first, accepts it. The order of the corners therefore decides which side is
        /// inside.
        /// </summary>
        private bool IsInsideEdges(Vector3 position)
        {
            for (int i = 0; i < spawnpointEdges.Length; i++)
            {
                var start = spawnpointEdges[i].position;
                var end = (i + 1 < spawnpointEdges.Length ? spawnpointEdges[i + 1].position
                    : spawnpointEdges[0].position);
                if (!Extensions.IsOnTheRightSideOfEdge(start, end, position, false))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the edge from corner 1 to corner 2. Returns false when there are fewer than four
        /// corners.
        /// </summary>
        private bool IsOnTheRightSideOfBottomEdge(Vector3 position)
        {
            if (spawnpointEdges.Length < 4)
            {
                return false;
            }
            var edgeStartPos = spawnpointEdges[1].position;
            var edgeEndPos = spawnpointEdges[2].position;

            return Extensions.IsOnTheRightSideOfEdge(edgeStartPos, edgeEndPos, position, false);
        }
        /// <summary>
        /// Uses the edge from corner 2 to corner 3. Returns false when there are fewer than four
        /// corners.
        /// </summary>
        private bool IsOnTheRightSideOfLeftEdge(Vector3 position)
        {
            if (spawnpointEdges.Length < 4)
            {
                return false;
            }
            var edgeStartPos = spawnpointEdges[2].position;
            var edgeEndPos = spawnpointEdges[3].position;

            return Extensions.IsOnTheRightSideOfEdge(edgeStartPos, edgeEndPos, position, false);
        }
        private Vector3 GetStartingEdge()
        {
            return spawnpointEdges[0].position;
        }

        /// <summary>
        /// Prefers the renderer bounds from MovablePhysics over movable.Bounds. These are world
        /// axis-aligned, so they change with rotation.
        /// </summary>
        protected Bounds GetMovableBounds(IMovable movable)
        {
            Bounds destinationMovableBounds;
            destinationMovableBounds = movable.Bounds;
            var movablePhysicsController = movable.gameObject.GetComponent<MovablePhysics>();
            if (movablePhysicsController != null && movablePhysicsController.CurrentRenderer != null)
            {
                destinationMovableBounds = movablePhysicsController.CurrentRenderer.bounds;
            }
            return destinationMovableBounds;
        }

        /// <summary>
        /// Returns a position at corner-0 height plus half the item's height. CanBeMoved is false
        /// when neither strategy finds a free box.
        /// </summary>
        protected Vector3 CalculatePossibleDestination(IMovable movable, out bool CanBeMoved, out Bounds movableBounds, List<MovableBounds> customAdditional = null)
        {
            // Get rotation that movable will have at destination Spawnpoint
            var rotation = movable.GetMoveEndRotation(this);

            // The item is turned to its arrival rotation only while its bounds are read, then
            // turned back, so its size matches how it will sit.
            var oldRotation = movable.gameObject.transform.rotation;
            // Fake Spawnpoint rotation to get movable bounds
            movable.gameObject.transform.rotation = rotation;
            // Get movable bounds
            movableBounds = GetMovableBounds(movable);
            // Return movable rotation
            movable.gameObject.transform.rotation = oldRotation;

            // Occupied boxes come from each registered item's bounds, read as GetMovableBounds reads
            // them, plus any reservations passed in by the caller.
            var boundsList = Movables.Select(reg => new MovableBounds()
            {
                movable = reg,
                bounds = GetMovableBounds(reg)
            }).ToList();

            if (customAdditional != null)
            {
                boundsList.AddRange(customAdditional);
            }
            bool onSpawnpoint = false;

            // An item with the same AssetId, whether already placed or only reserved, enables
            // placement beside it.
            if (boundsList.Any(regMovable => regMovable.movable.AssetId == movable.AssetId))
            {
                onSpawnpoint = true;
            }

            CanBeMoved = true;

            // Get bottom left position from which will be started
            Vector3 movableStartPos = GetStartingEdge();

            // Starts true so that, if no neighbour candidate lies inside the edges, the code falls
            // through to the scan.
            bool intersection = true;
            if (onSpawnpoint)
            {
                Bounds temporary = new Bounds(Vector3.zero, movableBounds.size);
                // Tries behind, in front, left and right of each same-kind item. The step is the
                // sum of both half-depths plus the gap, for example 0.1 + 0.1 + 0.01 = 0.21, and
                // the left/right step uses it too. Only candidate centres are tested against the
                // edges. Once a free spot is found, the later items are not tried.
                foreach (MovableBounds previous_bounds in boundsList.Where(regMovable => regMovable.movable.AssetId == movable.AssetId))
                {
                    Bounds bounds = previous_bounds.bounds;
                    float dist = bounds.extents.z + temporary.extents.z + objectSeperation;
                    Vector3 bottomEdge = dist * transform.forward;
                    if (intersection && IsInsideEdges(bounds.center - bottomEdge))
                    {
                        temporary.center = (bounds.center - bottomEdge);
                        intersection = CheckBoundsIntersection(temporary, boundsList);
                    }
                    if (intersection && IsInsideEdges(bounds.center + bottomEdge))
                    {
                        temporary.center = (bounds.center + bottomEdge);
                        intersection = CheckBoundsIntersection(temporary, boundsList);
                    }
                    Vector3 rightEdge = dist * transform.right;
                    if (intersection && IsInsideEdges(bounds.center - rightEdge))
                    {
                        temporary.center = (bounds.center - rightEdge);
                        intersection = CheckBoundsIntersection(temporary, boundsList);
                    }
                    if (intersection && IsInsideEdges(bounds.center + rightEdge))
                    {
                        temporary.center = (bounds.center + rightEdge);
                        intersection = CheckBoundsIntersection(temporary, boundsList);
                    }
                }

                // A free spot keeps its x and z but takes corner 0's height. It is rejected again
                // if that point falls outside the edges.
                if (!intersection)
                {
                    movableStartPos = new Vector3(temporary.center.x, movableStartPos.y, temporary.center.z);
                    if (!IsInsideEdges(movableStartPos))
                    {
                        intersection = true;
                    }
                }
            }

            if (intersection)
            {

                // Starts half a width and half a depth from corner 0, along -right and -forward.
                movableStartPos = GetStartingEdge();
                Vector3 offsetZ = movableBounds.extents.z * transform.forward;
                Vector3 offsetX = movableBounds.extents.x * transform.right;
                movableStartPos -= offsetX;
                movableStartPos -= offsetZ;

                // Counts columns. The cap of 100 bounds the loop.
                float repeatCount = 0;

                var movableTestBounds = new Bounds(movableStartPos, movableBounds.size);

                do
                {
                    // The steps are half-depths. A 0.2-deep item moves back 0.1 per blocked test.
                    intersection = CheckIfIntersectsAnyBounds(boundsList.Select(r => r.bounds), movableTestBounds, out _);
                    if (intersection)
                    {
                        // Move to the back by one object
                        movableStartPos -= offsetZ;
                    }
                    else
                    {
                        // If Spawnpoint is full, and passed the right edge finish
                        if (IsOnTheRightSideOfBottomEdge(movableTestBounds.center))
                        {
                            // A free box is accepted only once its centre is on the accepted side
                            // of the 1→2 edge. Otherwise the scan restarts from corner 0 in the
                            // next column.
                            break;
                        }
                        repeatCount++;
                        // Move back to starting position
                        movableStartPos = GetStartingEdge();
                        movableStartPos -= offsetZ;
                        // A column starts repeatCount half-widths along -right. With a half-width
                        // of 0.15, column 2 starts 0.3 away.
                        movableStartPos -= offsetX * repeatCount;
                        intersection = true;
                    }
                    // If Spawnpoint is full, and passed the left edge finish
                    movableTestBounds = new Bounds(movableStartPos, movableBounds.size);
                } while (IsOnTheRightSideOfLeftEdge(movableTestBounds.center) && intersection && repeatCount < 100);

            }
            // If the loop ended at the 2→3 edge or at the column cap while still blocked, the item
            // cannot be moved.
            CanBeMoved = !intersection;

            // Uses the item's own Bounds height, not the renderer bounds used for the overlap
            // tests.
            movableStartPos.y += movable.Bounds.extents.y;

            return movableStartPos;

        }

        /// <summary>
        /// Before each test the box is moved to the height of the box it is compared with, so only
        /// overlap in x and z counts. Returns on the first hit. Bounds is a struct, so the caller's
        /// box is not changed.
        /// </summary>
        private bool CheckIfIntersectsAnyBounds(IEnumerable<Bounds> bounds, Bounds boundsToCheck, out Bounds intersectedBounds, bool equlizeY = true)
        {
            intersectedBounds = new Bounds();
            foreach (var bound in bounds)
            {
                boundsToCheck.center = new Vector3(boundsToCheck.center.x, bound.center.y, boundsToCheck.center.z);
                if (bound.Intersects(boundsToCheck))
                {
                    intersectedBounds = bound;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A container or form passes when any one of its items fits, and WhereTo is not moved for
        /// it. A single item always moves WhereTo to the search result, even when it cannot be
        /// placed.
        /// </summary>
        protected override bool CheckMove(IMovable movable)
        {
            if (movable is Container movableContainer)
            {
                return CheckIfAnyMovableCanFit(movableContainer.MovablesRecursive);
            }
            else if (movable is IBakingForm movableBakingForm)
            {
                return CheckIfAnyMovableCanFit(movableBakingForm.DoughSlots.Select(slot => slot.CurrentCake).ToList<IMovable>());
            }
            WhereTo.position = CalculatePossibleDestination(movable, out bool CanBeMoved, out _) + new Vector3(0, whereToYOffset, 0);
            return CanBeMoved;
        }

        /// <summary>
        /// Draws the outline of the area. Exceptions, such as from unassigned corners, are
        /// swallowed.
        /// </summary>
        protected void OnDrawGizmosSelected()
        {
            try
            {
                Gizmos.color = Color.green;
                for (int i = 0; i < spawnpointEdges.Length; i++)
                {
                    if (i < spawnpointEdges.Length - 1)
                    {
                        Gizmos.DrawLine(spawnpointEdges[i].position, spawnpointEdges[i + 1].position);
                    }
                    else
                    {
                        Gizmos.DrawLine(spawnpointEdges[i].position, spawnpointEdges[0].position);
                    }
                }
                Gizmos.color = Color.white;
            }
            catch
            {
            }
        }
    }
}
