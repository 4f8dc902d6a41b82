/*
 * Stacks cakes: the stack spawn point on top of a cake holds the cake stacked on it, or an item
 * that blocks stacking. The cake below is the one whose stack point holds this cake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Baking
{
    public class CakeStackingComponent : CakeComponent
    {
        public bool CanStackCake(Cake cake, bool onTop)
        {
            var target = onTop ? StackTopCake : OwnerCake;
            return cake != null && cake != OwnerCake && !StackBlockedByItem && target.StackingComponent.StackedCake == null;
        }

        [SerializeField]
        private SpawnPoint stackSpawnPoint;

        public Cake StackedCake => stackSpawnPoint != null ? stackSpawnPoint.spawn as Cake : null;

        public Cake BaseCake => OwnerCake.OwnerSpawnPoint != null ? OwnerCake.OwnerSpawnPoint.GetComponentInParent<Cake>() : null;

        public bool StackBlockedByItem => stackSpawnPoint != null && stackSpawnPoint.spawn != null && StackedCake == null;

        public Cake StackTopCake => StackedCake != null ? StackedCake.StackingComponent.StackTopCake : OwnerCake;

        /// <summary>
        /// The cakes of the whole stack, bottom first.
        /// </summary>
        public List<Cake> GetWholeStackCakes()
        {
            var bottom = OwnerCake;
            while (bottom.StackingComponent.BaseCake != null)
            {
                bottom = bottom.StackingComponent.BaseCake;
            }
            var cakes = new List<Cake>();
            for (var cake = bottom; cake != null; cake = cake.StackingComponent.StackedCake)
            {
                cakes.Add(cake);
            }
            return cakes;
        }

        public int GetStackSize()
        {
            return GetWholeStackCakes().Count;
        }

        public Bounds CurrentStackBounds()
        {
            var cakes = GetWholeStackCakes();
            var bounds = ((IMovable)cakes[0]).Bounds;
            cakes.ForEach(cake => bounds.Encapsulate(((IMovable)cake).Bounds));
            return bounds;
        }
    }
}
