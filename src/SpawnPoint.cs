/*
 * A place that holds one movable: a table spot, a tool's slot, the player's hand. Registering a
 * movable puts it here, turned like the spot and moved by the spot's offset, pays for it when
 * asked, and tells the listeners; unregistering lets it go. Clicked with a movable in hand, an
 * empty spot takes it; clicked with empty hands, a filled spot gives its movable to the hand.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Spawnpoints;
using UnityEngine;

public class SpawnPoint : Tool
{
    public List<MovableDestination> movableDestinations = new List<MovableDestination>();

    public MovableDestination MainDestination => movableDestinations.FirstOrDefault();

    public bool IsLocked { get; set; }

    public bool OnlyOneObjectOnSpawnPoint = true;

    public bool LockTransferContext;

    public IMovable spawn;
    public SpawnPoint parentSpawnPoint;

    public Transform whereToMove;
    public Collider colliderToDisable;
    public string onUnregisterMovableSound;
    public float onUnregisterMovableSoundDelay;

    [SerializeField]
    private Transform whereTo;

    public event Action<IMovable> MovableRegistered;
    public event Action<IMovable> MovableUnregistered;

    /// <summary>
    /// Where the next movable put here ends up: the whereTo marker, made at the point itself when
    /// the point has none, so that moving it leaves the point in place.
    /// </summary>
    public Transform WhereTo
    {
        get
        {
            if (whereTo == null)
            {
                whereTo = new GameObject("WhereTo").transform;
                whereTo.SetParent(transform, false);
            }
            return whereTo;
        }
    }

    public bool InHand => Player.Me.MainSpawnPoint == this;

    /// <summary>
    /// Whether a reset of the container holding it clears it.
    /// </summary>
    public virtual bool ClearOnDetachFromContainer => true;

    public bool OwnerDisabled => Owner != null && !Owner.enabled;

    /// <summary>
    /// Holding a movable makes a point busy.
    /// </summary>
    public override bool IsBusy
    {
        get => spawn != null;
        protected set { }
    }

    public virtual void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
    {
        spawn = toRegister;
        toRegister.OwnerSpawnPoint = this;
        Transform movable = toRegister.gameObject.transform;
        movable.SetParent(transform);
        movable.position = WhereTo.position + transform.TransformDirection(MoveOffset(toRegister));
        movable.rotation = toRegister.GetMoveEndRotation(this);
        toRegister.PhysicsController?.OnRegisterOnSpawnPoint();

        if (pay && toRegister is ICost cost)
        {
            PlayerStats.Me.ChangeCash(-cost.Cost, PlayerStats.CashType.CREDIT);
        }

        InvokeOnMovableRegistered(toRegister);
    }

    /// <summary>
    /// Lets the given movable go, or the held one when none is given; null when there is none.
    /// </summary>
    public virtual IMovable UnregisterMovable(IMovable what = null, bool stayInHand = false)
    {
        what ??= spawn;

        if (what == null)
        {
            return null;
        }

        if (what == spawn)
        {
            spawn = null;
        }

        what.OwnerSpawnPoint = null;
        what.gameObject.transform.SetParent(null);
        what.PhysicsController?.OnUnregisterFromSpawnPoint();
        InvokeOnMovableUnregistered(what);
        return what;
    }

    public bool CanTake(IMovable movable)
    {
        return CheckDestination(movable, this);
    }

    /// <summary>
    /// Whether the movable may go to the point: the point is free and takes it, and, when asked,
    /// there is room for it.
    /// </summary>
    public static bool CheckDestination(IMovable movable, SpawnPoint where, bool checkMove = true)
    {
        return movable != null && where != null && !where.IsBusy && where.IsProperMovableDestination() && (!checkMove || where.CheckMove(movable));
    }

    protected virtual bool IsProperMovableDestination()
    {
        return true;
    }

    /// <summary>
    /// Moves the movable here, then calls back.
    /// </summary>
    protected virtual void DetermineWhatToDoWithMovable(IMovable movable, OnMoveEndCallback callback)
    {
        ActionsManager.Me.Move(movable, this, callback, null, -1f);
    }

    /// <summary>
    /// A point at the position that hands the first movable put on it to the parent point, which
    /// will put it there, and then goes away.
    /// </summary>
    public static SpawnPoint CreateTemporarySpawnPointDestroyedOnRegisterMovable(Vector3 position, SpawnPoint parent)
    {
        TemporarySpawnpoint point = new GameObject("TemporarySpawnpoint").AddComponent<TemporarySpawnpoint>();
        point.transform.position = position;
        point.transform.rotation = parent.transform.rotation;
        point.spawnPoints = new List<SpawnPoint> { point };
        point.parentSpawnPoint = parent;
        parent.spawnPoints?.Add(point);
        parent.WhereTo.position = position;
        point.InitLifetime();
        return point;
    }

    protected virtual bool CheckMove(IMovable movable)
    {
        return true;
    }

    public virtual Vector3 MoveOffset(IMovable movable)
    {
        return Vector3.zero;
    }

    public void InvokeOnMovableRegistered(IMovable movable)
    {
        MovableRegistered?.Invoke(movable);
    }

    public void InvokeOnMovableUnregistered(IMovable movable)
    {
        MovableUnregistered?.Invoke(movable);
    }

    public override void OnLeftClick()
    {
        if (Player.Me.ActiveMovable != null)
        {
            if (CanTake(Player.Me.ActiveMovable))
            {
                ActionsManager.Me.Drop(this);
            }
        }
        else if (spawn != null)
        {
            ActionsManager.Me.Pick(spawn);
        }
    }
}
