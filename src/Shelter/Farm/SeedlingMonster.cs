/*
 * The monster a farm seedling turns into: alive until the player cuts it down.
 */
using UnityEngine;

namespace Shelter.Farm
{
    public class SeedlingMonster : MonoBehaviour
    {
        public bool IsDead { get; set; }
    }
}
