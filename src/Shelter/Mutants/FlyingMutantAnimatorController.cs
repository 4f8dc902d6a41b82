/*
 * Relays Shot and Fall calls made on its own object to the assigned flying mutant.
 */
using UnityEngine;

namespace Shelter.Mutants
{
    public class FlyingMutantAnimatorController : MonoBehaviour
    {
        [SerializeField] FlyingMutant targetFlyingMutant;
        
        public void Shot()
        {
            targetFlyingMutant.Shot();
        }
        public void Fall()
        {
            targetFlyingMutant.Fall();
        }
    }
}
