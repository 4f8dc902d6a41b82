/*
 * The physics of a movable: its rigidbody and renderer, and whether it breaks. It is held still
 * while on a spawn point and falls free once taken off one. It keeps the contents triggers it is
 * in and the heat zones that heat it, with which of its colliders are inside each of them. A
 * product part in a heated zone cooks the zone's way: its thermal goodness rises by a hundredth of
 * the zone's heat a minute.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MovablePhysics : MonoBehaviour
{
    public CollisionPredictionController CPController { get; } = new CollisionPredictionController();

    [SerializeField]
    private bool canBreak;

    public List<ContainsTrigger> containsTriggers = new List<ContainsTrigger>();

    public bool CannotBeAtached;

    public bool ShouldBeTiedToSpawningContainer;

    public bool temperatureReduction = true;

    public bool kinematicInHand = true;

    public bool kinematicOnTable;

    private readonly List<HeatTrigger> heatTriggers = new List<HeatTrigger>();

    private readonly Dictionary<Component, HashSet<Collider>> collidersInside = new Dictionary<Component, HashSet<Collider>>();

    public bool CanBreak => canBreak;
    public Movable Movable => GetComponent<Movable>();
    public MovableBackup MovableBackup => GetComponent<MovableBackup>();

    /// <summary>
    /// The container of the contents trigger it entered last, or null.
    /// </summary>
    public Container ContainsTriggerContainer => containsTriggers.LastOrDefault()?.Container;
    public IEnumerable<Container> ContainsTriggerContainers => containsTriggers.Select(trigger => trigger.Container);

    /// <summary>
    /// The heat zone it registered last, whose heat it takes.
    /// </summary>
    public HeatTrigger CurrentHeatTrigger => heatTriggers.LastOrDefault(trigger => trigger != null);

    public bool IsBroken { get; private set; }
    public Rigidbody MoveRigidbody => GetComponent<Rigidbody>();
    public Renderer CurrentRenderer => GetComponent<Renderer>();
    public Renderer CurrentMesh => CurrentRenderer;

    public void Break()
    {
        if (canBreak)
        {
            IsBroken = true;
        }
    }

    /// <summary>
    /// Breaks it as Break() does; the hit and the force would only send its pieces flying.
    /// </summary>
    public void Break(Collision hit, float force)
    {
        Break();
    }

    /// <summary>
    /// Registers the heat zone; false when it was registered already.
    /// </summary>
    public bool AddHeatTrigger(HeatTrigger heatTrigger)
    {
        if (heatTriggers.Contains(heatTrigger))
        {
            return false;
        }
        heatTriggers.Add(heatTrigger);
        return true;
    }

    public void RemoveHeatTrigger(HeatTrigger heatTrigger)
    {
        heatTriggers.Remove(heatTrigger);
    }

    public void ColliderHeatAttached(Collider collider, HeatTrigger heatTrigger)
    {
        ColliderContainsAttached(collider, heatTrigger);
    }

    public void ColliderContainsAttached(Collider collider, Component trigger)
    {
        if (!collidersInside.TryGetValue(trigger, out HashSet<Collider> colliders))
        {
            collidersInside[trigger] = colliders = new HashSet<Collider>();
        }
        if (collider != null)
        {
            colliders.Add(collider);
        }
    }

    /// <summary>
    /// Forgets the collider inside the trigger, or all of them for null; true when none is left.
    /// </summary>
    public bool ColliderContainsDetached(Collider collider, Component trigger)
    {
        if (collidersInside.TryGetValue(trigger, out HashSet<Collider> colliders) && collider != null)
        {
            colliders.Remove(collider);
            if (colliders.Count > 0)
            {
                return false;
            }
        }
        collidersInside.Remove(trigger);
        return true;
    }

    /// <summary>
    /// Leaves every contents trigger that none of its trigger colliders overlaps any more.
    /// </summary>
    public void CheckDetach()
    {
        if (this == null)
        {
            return;
        }
        Collider[] own = GetComponents<Collider>().Where(collider => collider.isTrigger).ToArray();
        foreach (ContainsTrigger trigger in containsTriggers.ToList())
        {
            if (trigger != null && MovableBackup != null && !trigger.Triggers.Any(area => own.Any(collider => collider.bounds.Intersects(area.bounds))))
            {
                trigger.Detach(this, MovableBackup);
            }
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

    /// <summary>
    /// Leaves every contents trigger it is in.
    /// </summary>
    public void Detach()
    {
        foreach (ContainsTrigger trigger in containsTriggers.ToList())
        {
            trigger.Detach(this, MovableBackup);
        }
    }

    public void OnUnregisterFromSpawnPoint(SpawnPoint from = null)
    {
        if (MoveRigidbody != null)
        {
            MoveRigidbody.isKinematic = false;
        }
    }

    private void Update()
    {
        HeatTrigger zone = CurrentHeatTrigger;
        if (zone != null && zone.Heat > 0f && Movable is ProductPart part)
        {
            Dictionary<GoodnesType, float> points = part.stats.thermalGoodness.Areas[0].Points;
            points[zone.ThermalGoodnesType] = (points.TryGetValue(zone.ThermalGoodnesType, out float done) ? done : 0f) + zone.Heat * Time.deltaTime / 6000f;
        }
    }
}
