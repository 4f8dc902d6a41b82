/*
 * A kitchen object the player can pick up and move: it sits on one spawn point at a time, and
 * ends a move turned like the spawn point it goes to. It hears when its spawn point changes, and
 * clicked with empty hands it goes into the hand.
 */
using UnityEngine;

public class Movable : Clickable, IMovable
{
    [SerializeField]
    private bool canPutOnFloor = true;

    [SerializeField]
    private int assetId;

    private SpawnPoint ownerSpawnPoint;

    public SpawnPoint OwnerSpawnPoint
    {
        get => ownerSpawnPoint;
        set
        {
            if (ownerSpawnPoint == value)
                return;
            ownerSpawnPoint = value;
            OnSpawnPointChanged();
        }
    }

    public SpawnPoint PreviousSpawnPoint { get; set; }
    public IMovable AttachedMovable { get; set; }
    public bool BlockPuttingDown { get; set; }
    public Stand Owner { get; set; }
    public int AssetId => assetId;
    public bool PhysicsEnabled => PhysicsController != null;
    public MovablePhysics PhysicsController => GetComponent<MovablePhysics>();
    public bool CanPutOnFloor => canPutOnFloor;

    /// <summary>
    /// True while the actions manager moves it.
    /// </summary>
    public bool IsMoving { get; set; }

    protected virtual void OnSpawnPointChanged()
    {
    }

    /// <summary>
    /// Clicked with empty hands, it is picked up from wherever it lies.
    /// </summary>
    public override void OnLeftClick()
    {
        if (Player.Me.ActiveMovable == null)
        {
            ActionsManager.Me.Pick(this);
        }
    }

    public virtual void OnDrop(SpawnPoint where)
    {
    }

    /// <summary>
    /// Called as it is picked into the spawn point; returns where it goes.
    /// </summary>
    public virtual SpawnPoint OnPick(SpawnPoint where)
    {
        return where;
    }

    /// <summary>
    /// Leaves the transform of the spawn point it sat on.
    /// </summary>
    public void UnRegisterFromSpawnPoint()
    {
        transform.SetParent(null);
    }

    public Quaternion GetMoveEndRotation(SpawnPoint where)
    {
        return where.transform.rotation;
    }
}
