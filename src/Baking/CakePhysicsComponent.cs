/*
 * The physics of a cake: its rigidbody's gravity, kinematic state and collisions; without physics
 * the cake is held still.
 */
using UnityEngine;

namespace Baking
{
    public class CakePhysicsComponent : CakeComponent
    {
        private Rigidbody Body => GetComponent<Rigidbody>();

        public void SetUseGravity(bool useGravity)
        {
            Body.useGravity = useGravity;
        }

        public void SetIsKinematic(bool isKinematic)
        {
            Body.isKinematic = isKinematic;
        }

        public void SetDetectCollisions(bool detectCollisions)
        {
            Body.detectCollisions = detectCollisions;
        }

        public void ActivatePhysics()
        {
            SetIsKinematic(false);
            SetDetectCollisions(true);
        }

        public void DeactivatePhysics()
        {
            SetIsKinematic(true);
            SetDetectCollisions(false);
        }
    }
}
