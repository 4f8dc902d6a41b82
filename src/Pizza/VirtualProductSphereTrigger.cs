/*
 * A sphere of poured product that stands for many small drops: its virtual products (the stats of
 * each product with the amount per unit) times its quantity. Entering a valid collider of a hit
 * handler hands the sphere to the handler, which uses it up.
 */
using System.Collections.Generic;
using UnityEngine;

public class VirtualProductSphereTrigger : MonoBehaviour
{
    public Dictionary<ProductPartStats, float> virtualProducts = new Dictionary<ProductPartStats, float>();
    public float quantity;

    private void OnTriggerEnter(Collider other)
    {
        var handler = other.GetComponentInParent<IVirtualSphereHitHandler>();

        if (handler == null || !handler.IsSphereHitColliderValid(other))
            return;

        handler.OnVirtualProductSphereHit(this);
        Destroy(gameObject);
    }
}
