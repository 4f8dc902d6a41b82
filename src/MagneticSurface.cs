/*
 * On trigger entry, parents any Magnet object to this surface and makes its Rigidbody kinematic,
 * so it stops simulating physics and sticks.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class MagneticSurface : MonoBehaviour
{
    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<Magnet>() != null)
        {
            other.gameObject.transform.SetParent(transform);
            // Magnet requires a Rigidbody, so this lookup finds one.
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
