/*
 * Spawns product parts from its plates.
 */
using UnityEngine;

namespace Baking
{
    public class ProductSpawner : MonoBehaviour
    {
        public class ProductPlate : Clickable
        {
            public int partToSpawnCount;
        }
    }
}
