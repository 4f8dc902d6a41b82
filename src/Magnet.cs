/*
 * Marks an attachable object; MagneticSurface makes its required Rigidbody kinematic.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Magnet : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }
}
