/*
 * The physics of a movable: its rigidbody and renderer, and whether it breaks. It is held still
 * while on a spawn point and falls free once taken off one.
 */
using UnityEngine;

public class MovablePhysics : MonoBehaviour
{
    [SerializeField]
    private bool canBreak;

    public bool CanBreak => canBreak;
    public bool IsBroken { get; private set; }
    public Rigidbody MoveRigidbody => GetComponent<Rigidbody>();
    public Renderer CurrentRenderer => GetComponent<Renderer>();

    public void Break()
    {
        if (canBreak)
        {
            IsBroken = true;
        }
    }

    public void OnRegisterOnSpawnPoint()
    {
        if (MoveRigidbody != null)
        {
            MoveRigidbody.isKinematic = true;
            MoveRigidbody.velocity = Vector3.zero;
        }
    }

    public void OnUnregisterFromSpawnPoint()
    {
        if (MoveRigidbody != null)
        {
            MoveRigidbody.isKinematic = false;
        }
    }
}
