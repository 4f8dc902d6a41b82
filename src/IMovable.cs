/*
 * A kitchen object that can be moved between spawn points: the player's hand, tables, tools.
 */
using UnityEngine;

public interface IMovable
{
    GameObject gameObject { get; }

    SpawnPoint OwnerSpawnPoint { get; set; }

    MovablePhysics PhysicsController { get; }

    bool CanPutOnFloor { get; }

    void OnDrop(SpawnPoint where);

    Quaternion GetMoveEndRotation(SpawnPoint where);
}
