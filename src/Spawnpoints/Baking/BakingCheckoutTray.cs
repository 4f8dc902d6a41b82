/*
 * Checkout area for cakes that reports every drop to the baking service. It refuses a cake whose
 * stack top is blocked or whose whole stack would hit colliders above the tray's move point. Forms
 * holding no cake are not accepted as moves to this tray. During batch placement the height test
 * runs before the position search, so a refused cake reserves no space.
 */
using Baking;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanleTix;

namespace Spawnpoints.Baking
{
    class BakingCheckoutTray : BoundsSpawnpoint
    {
        public override bool ClearOnDetachFromContainer => false; // To stay alive after reset.

        /// <summary>
        /// Box from the last height test, kept for the gizmo.
        /// </summary>
        Bounds toDraw;
        protected override void DetermineWhatToDoWithMovable(IMovable movable, OnMoveEndCallback callback)
        {
            // The drop is reported before any refusal, so rejected cakes are reported too.
            Game.Services.GetService<global::Baking.BakingService>()?.OthersEvents?.NotifyBoundsSpawnpointClicked(movable);

            if (movable is Cake cake)
            {
                if(cake.StackingComponent.StackTopCake.StackingComponent.StackBlockedByItem
                    || !CheckCakeHeight(movable))
                {
                    return;
                }
            }
            base.DetermineWhatToDoWithMovable(movable, callback);
        }

        /// <summary>
        /// With an empty hand the base rule applies. A ContainerBakingForm with an empty slot, or a
        /// DummyBakingForm whose slots are all empty, is rejected.
        /// </summary>
        protected override bool IsProperMovableDestination()
        {
            var movable = Player.Me.ActiveMovable;

            if (movable.IsNull())
            {
                return base.IsProperMovableDestination();
            }
            if (movable is ContainerBakingForm containerForm
                && containerForm.DoughSlot.CurrentCake.IsNull())
            {
                return false;
            }
            if (movable is DummyBakingForm dummyForm
                && dummyForm.DoughSlots.All(x => x.CurrentCake.IsNull()))
            {
                return false;
            }

            return base.IsProperMovableDestination();
        }

        protected override bool CheckMovableAndAddBoundsToList(IMovable movableToCheck, List<MovableBounds> boundsToCheckAgainst, out Vector3 movePos)
        {
            movePos = Vector3.zero;
            if (SpawnPoint.CheckDestination(movableToCheck, this, false))
            {
                Bounds destinationMovableBounds;
                bool toMove = false;
                // The height check comes first, so a cake that cannot fit above does not reserve
                // space in the batch.
                if(!CheckCakeHeight(movableToCheck))
                {
                    return false;
                }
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
        /// Places a box the size of the whole stack with its bottom at whereToMove and tests it
        /// against non-trigger colliders. Any hit refuses the cake. For example, a stack 0.3 tall
        /// over y 1.0 gives a centre at 1.15 and covers 1.0 to 1.3. Items that are not cakes always
        /// pass.
        /// </summary>
        public bool CheckCakeHeight(IMovable movableToCheck)
        {
            if (movableToCheck is Cake cakeMovable)
            {
                Bounds cakeTotalBounds = cakeMovable.StackingComponent.CurrentStackBounds();

                Vector3 topCenter = whereToMove.position;
                topCenter.y += cakeTotalBounds.extents.y;
                toDraw = new Bounds(topCenter, cakeTotalBounds.size);
                if (Physics.CheckBox(topCenter, cakeTotalBounds.extents, Quaternion.identity, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Draws the area outline at all times, plus the last tested stack box.
        /// </summary>
        private void OnDrawGizmos()
        {
            OnDrawGizmosSelected();
            if (toDraw is Bounds bounds)
                Gizmos.DrawCube(bounds.center, bounds.size);
        }
    }
}
