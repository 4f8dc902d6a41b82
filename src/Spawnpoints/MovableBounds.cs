/*
 * A movable with the box it takes, or will take, on an area spawn point.
 */
using UnityEngine;

namespace Spawnpoints
{
    public class MovableBounds
    {
        public IMovable movable;
        public Bounds bounds;
    }
}
