/*
 * Serializable holder for a cake id and its top and side covering multipliers; the id constructor
 * leaves both multipliers at zero.
 */
using UnityEngine;

namespace Baking
{
    [System.Serializable]
    public class CakeAdditionalData
    {
        [SerializeField]
        private int cakeID;
        [SerializeField]
        private float cakeTopCoveringMultiplier;
        [SerializeField]
        private float cakeSideCoveringMultiplier;

        public int CakeID => cakeID;
        public float CakeTopCoveringMultiplier => cakeTopCoveringMultiplier;
        public float CakeSideCoveringMultiplier => cakeSideCoveringMultiplier;

        public CakeAdditionalData(int id) 
        {
            this.cakeID = id;
        }

        public CakeAdditionalData()
        {
            
        }
    }
}
