/*
 * A point that mutants head for, flying ones or walking ones; a mutant occupies it until it frees
 * it again.
 */
using UnityEngine;

namespace Shelter.Mutants
{
    public class MutantDestPoint : MonoBehaviour
    {
        [SerializeField] private bool forFlyingMutants;

        private Mutant occupant;

        public bool ForFlyingMutants => forFlyingMutants;

        public Vector3 Position => transform.position;

        public bool IsOccupied => occupant != null;

        public void Occupy(Mutant mutant)
        {
            occupant = mutant;
        }

        public void SetFree(Mutant mutant)
        {
            if (occupant == mutant)
            {
                occupant = null;
            }
        }
    }
}
