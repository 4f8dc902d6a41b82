/*
 * Carries out the player's actions on movables: picking one into the hand, dropping the held one
 * on a spawn point, moving one between spawn points, throwing and removing one. Before a drop it
 * can predict whether the movable would collide with something at its destination. Picking is
 * locked while a pick is under way; the player's standard actions can be locked as a whole, as at
 * the end of a day, and then nothing is picked.
 */
using System;
using System.Linq;
using LanleTix;
using UnityEngine;

public class ActionsManager : Singleton<ActionsManager>
{
    public CollisionPredictionController CPController { get; } = new CollisionPredictionController();

    public GameObject PredictionPath { get; private set; }

    /// <summary>
    /// Lays the prediction path from the movable to where the spawn point would put it: its start,
    /// middle and end points.
    /// </summary>
    public void UpdatePredictionPath(IMovable movable, SpawnPoint target)
    {
        if (PredictionPath == null)
        {
            PredictionPath = new GameObject("PredictionPath");
            for (int i = 0; i < 3; i++)
                new GameObject("Point" + i).transform.SetParent(PredictionPath.transform);
        }

        Vector3 start = movable.gameObject.transform.position;
        Vector3 end = target.transform.position + target.transform.TransformDirection(target.MoveOffset(movable));
        PredictionPath.transform.GetChild(0).position = start;
        PredictionPath.transform.GetChild(1).position = Vector3.Lerp(start, end, 0.5f);
        PredictionPath.transform.GetChild(2).position = end;
    }

    private IMovable currentMovable;

    public bool PickIsLocked { get; set; }

    public bool StandardActionsAreLocked { get; set; }

    public bool IsCurrentMovable(IMovable movable)
    {
        return currentMovable != null && currentMovable == movable;
    }

    public void Pick(IMovable movable)
    {
        PickIsLocked = true;

        if (movable == null || StandardActionsAreLocked)
        {
            return;
        }

        (movable as Movable)?.OnPick(Player.Me.MainSpawnPoint);
        Move(movable, Player.Me.MainSpawnPoint, null, null, -1f);
        PickIsLocked = false;
    }

    public void Drop(SpawnPoint target, Action onDropped = null)
    {
        IMovable held = Player.Me.ActiveMovable;

        if (held != null)
        {
            Move(held, target, null, onDropped, -1f);
        }
    }

    /// <summary>
    /// Moves the movable off its spawn point onto the target, when the target can take it, and
    /// calls back once it is there; the time is how long the move lasts, with -1 for at once.
    /// </summary>
    public void Move(IMovable movable, SpawnPoint target, OnMoveEndCallback onMoveEnd = null, Action onEnded = null, float time = -1f)
    {
        if (!target.CanTake(movable))
        {
            return;
        }

        currentMovable = movable;
        SetMoving(movable, true);
        movable.OwnerSpawnPoint?.UnregisterMovable(movable);
        target.RegisterMovable(movable, false, false);
        onMoveEnd?.Invoke();
        SetMoving(movable, false);
        currentMovable = null;
        onEnded?.Invoke();
    }

    private static void SetMoving(IMovable movable, bool moving)
    {
        if (movable is Movable kitchenMovable)
        {
            kitchenMovable.IsMoving = moving;
        }
    }

    /// <summary>
    /// Takes the movable off its spawn point and sends it off in the direction with the force.
    /// </summary>
    public void Throw(IMovable movable, Vector3 direction, bool fromHand, float force, bool playSound)
    {
        movable.OwnerSpawnPoint?.UnregisterMovable(movable);
        Rigidbody body = movable.PhysicsController?.MoveRigidbody;

        if (body != null)
        {
            body.AddForce(direction.normalized * force);
        }
    }

    public void Remove(IMovable movable)
    {
        movable.OwnerSpawnPoint?.UnregisterMovable(movable);
        Destroy(movable.gameObject);
    }

    /// <summary>
    /// Calls back with true when the movable, put down where the spawn point would put it, would
    /// overlap a solid collider other than its own and the spawn point's.
    /// </summary>
    public void PredictCollision(IMovable movable, SpawnPoint target, Action<bool> result)
    {
        Collider movableCollider = movable?.gameObject.GetComponent<Collider>();

        if (movableCollider == null)
        {
            result(false);
            return;
        }

        Vector3 destination = target.transform.position + target.transform.TransformDirection(target.MoveOffset(movable));
        Bounds bounds = movableCollider.bounds;
        bool collides = Physics.OverlapBox(destination, bounds.extents * 0.99f, Quaternion.identity)
            .Any(other => !other.isTrigger && !other.transform.IsChildOf(movable.gameObject.transform) && !other.transform.IsChildOf(target.transform));
        result(collides);
    }
}
