/*
 * Passes the collisions of its object on to the handler it was initialized with.
 */
using System;
using UnityEngine;

namespace Shelter.Mutants
{
    public class CollisionEventsForwarder : MonoBehaviour
    {
        private Action<Collision> collisionEntered;

        public void Initialize(Action<Collision> onCollisionEnter)
        {
            collisionEntered = onCollisionEnter;
        }

        private void OnCollisionEnter(Collision collision)
        {
            collisionEntered?.Invoke(collision);
        }
    }
}
