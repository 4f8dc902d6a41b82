/*
 * A kitchen object the player can pick up and move: it sits on one spawn point at a time, and
 * ends a move turned like the spawn point it goes to.
 */
using UnityEngine;

public class Movable : Clickable, IMovable
{
    [SerializeField]
    private bool canPutOnFloor = true;

    public SpawnPoint OwnerSpawnPoint { get; set; }
    public MovablePhysics PhysicsController => GetComponent<MovablePhysics>();
    public bool CanPutOnFloor => canPutOnFloor;

    /// <summary>
    /// True while the actions manager moves it.
    /// </summary>
    public bool IsMoving { get; set; }

    public virtual void OnDrop(SpawnPoint where)
    {
    }

    public Quaternion GetMoveEndRotation(SpawnPoint where)
    {
        return where.transform.rotation;
    }
}
