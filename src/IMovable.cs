/*
 * A kitchen object that can be moved between spawn points: the player's hand, tables, tools.
 */
using UnityEngine;

public interface IMovable
{
    IMovable AttachedMovable { get; }

    bool BlockPuttingDown { get; }

    GameObject gameObject { get; }

    SpawnPoint OwnerSpawnPoint { get; set; }

    SpawnPoint PreviousSpawnPoint { get; set; }

    Stand Owner { get; set; }

    /// <summary>
    /// The kind of asset it is; items of one kind share it.
    /// </summary>
    int AssetId { get; }

    bool PhysicsEnabled { get; }

    MovablePhysics PhysicsController { get; }

    bool CanPutOnFloor { get; }

    /// <summary>
    /// Its collider's bounds, or an empty box at its position without one.
    /// </summary>
    Bounds Bounds
    {
        get
        {
            Collider collider = gameObject.GetComponent<Collider>();
            return collider != null ? collider.bounds : new Bounds(gameObject.transform.position, Vector3.zero);
        }
    }

    void OnDrop(SpawnPoint where);

    void UnRegisterFromSpawnPoint();

    Quaternion GetMoveEndRotation(SpawnPoint where);
}
