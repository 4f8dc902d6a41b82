/*
 * A tool the player can pick up and move, known across the kitchen by its global ID.
 */
using UnityEngine;

/// <summary>
/// A tool the player can pick up and move. Its spawn points are plain properties that give no
/// change notice, its asset ID is its global ID, and a move ends with it turned like the target
/// spawn point.
/// </summary>
public class MovableTool : Tool, IMovable
{
    [SerializeField]
    private bool canPutOnFloor = true;

    [SerializeField]
    private float customPutDownSoundDelay;

    public int GlobalId;

    public float CustomPutDownSoundDelay => customPutDownSoundDelay;
    public SpawnPoint OwnerSpawnPoint { get; set; }
    public SpawnPoint PreviousSpawnPoint { get; set; }
    public IMovable AttachedMovable { get; set; }
    public bool BlockPuttingDown { get; set; }
    public int AssetId => GlobalId;
    public bool PhysicsEnabled => PhysicsController != null;
    /// <summary>
    /// Looked up on each access, so PhysicsEnabled holds only while this object has a
    /// MovablePhysics.
    /// </summary>
    public MovablePhysics PhysicsController => GetComponent<MovablePhysics>();
    public bool CanPutOnFloor => canPutOnFloor;

    public void OnDrop(SpawnPoint where)
    {
    }

    public void UnRegisterFromSpawnPoint()
    {
        transform.SetParent(null);
    }

    public Quaternion GetMoveEndRotation(SpawnPoint where)
    {
        return where.transform.rotation;
    }
}
