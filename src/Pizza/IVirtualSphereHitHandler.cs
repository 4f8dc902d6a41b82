/*
 * Takes in the virtual products of a sphere that hits one of its valid colliders.
 */
using UnityEngine;

public interface IVirtualSphereHitHandler
{
    void OnVirtualProductSphereHit(VirtualProductSphereTrigger sphere);

    bool IsSphereHitColliderValid(Collider collider);
}
