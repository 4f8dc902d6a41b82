/*
 * A place that holds one movable: a table spot, a tool's slot, the player's hand. Registering a
 * movable puts it here, turned like the spot and moved by the spot's offset, pays for it when
 * asked, and tells the listeners; unregistering lets it go. Clicked with a movable in hand, an
 * empty spot takes it; clicked with empty hands, a filled spot gives its movable to the hand.
 */
using System;
using UnityEngine;

public class SpawnPoint : Tool
{
    public IMovable spawn;
    public SpawnPoint parentSpawnPoint;

    public event Action<IMovable> MovableRegistered;

    public virtual void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
    {
        spawn = toRegister;
        toRegister.OwnerSpawnPoint = this;
        Transform movable = toRegister.gameObject.transform;
        movable.SetParent(transform);
        movable.position = transform.position + transform.TransformDirection(MoveOffset(toRegister));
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
        return what;
    }

    public bool CanTake(IMovable movable)
    {
        return spawn == null && CheckMove(movable);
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
