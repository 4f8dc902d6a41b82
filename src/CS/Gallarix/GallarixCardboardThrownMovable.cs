/*
 * Marks a product part thrown by a cardboard enemy and carries the time penalty that a hit on the
 * player costs.
 */
using UnityEngine;

public class GallarixCardboardThrownMovable : MonoBehaviour
{
    public float Penalty { get; private set; }

    public void Initialize(float penalty)
    {
        Penalty = penalty;
    }
}
