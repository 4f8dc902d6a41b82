/*
 * Rigidbody helpers: setting the kinematic state and, when it becomes kinematic, stopping it.
 */
using UnityEngine;

namespace WIUtils
{
    public static class RigidbodyExtensions
    {
        public static void IsKinematicExtended(this Rigidbody body, bool isKinematic)
        {
            if (body == null)
            {
                return;
            }
            body.isKinematic = isKinematic;
            if (isKinematic)
            {
                body.velocity = Vector3.zero;
            }
        }
    }
}
