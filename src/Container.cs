/*
 * A container that holds movables, such as a plate or a pot: the movables in it are its children
 * in the hierarchy, usually held by its own spawn points. It is known by its ID, worth its cost,
 * makes its sound when put down, and may be left out of the game's save. Clicked with a product
 * part in hand, it takes the part, as the AddParts cursor shows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Container : Movable, IMovableSpawnPointRegisterHandler, ICost
{
    public SpawnPoint MainSpawnPoint => GetComponentInChildren<SpawnPoint>();

    public UtensilCategory category = UtensilCategory.Other;

    public bool IsAnyFluid => virtualProductPartStats.Count > 0;

    public bool IsTurnedDown()
    {
        return Vector3.Dot(transform.up, Vector3.up) < 0f;
    }

    public List<ProductPart> GetPartsThatCanBeChopped()
    {
        return Parts.Where(part => part.stats.type != ProductType.LooseProduct).ToList();
    }

    public int id;

    [SerializeField]
    private float cost;

    [SerializeField]
    private string customPutDownSound;

    [SerializeField]
    private float customPutDownSoundDelay;

    public float Cost => cost;
    public string CustomPutDownSound => customPutDownSound;
    public float CustomPutDownSoundDelay => customPutDownSoundDelay;
    public bool SaveInGame { get; set; } = true;

    [SerializeField]
    private bool canContainMovables = true;

    public bool CanContainMovables => canContainMovables;
    public ContainsTrigger ContainsTrigger { get; set; }
    public Transform TriggersParent { get; set; }
    public HeatTrigger OwnHeatTrigger { get; set; }

    /// <summary>
    /// A contents trigger found the movable inside; the container takes only loose ones, as the
    /// movables on its spawn points are held by them.
    /// </summary>
    public bool MovableAttached(Movable movable)
    {
        return movable.OwnerSpawnPoint == null;
    }

    /// <summary>
    /// Lets a loose movable go out of the container; one on a spawn point stays.
    /// </summary>
    public bool MovableDetached(IMovable movable)
    {
        if (movable.OwnerSpawnPoint != null)
        {
            return false;
        }
        movable.PhysicsController?.containsTriggers.Remove(ContainsTrigger);
        movable.gameObject.GetComponent<MovableBackup>()?.Detach();
        movable.gameObject.transform.SetParent(null);
        return true;
    }

    /// <summary>
    /// The movables directly in this container.
    /// </summary>
    public List<IMovable> movables => MovablesRecursive.Where(movable => movable.gameObject.transform.parent.GetComponentInParent<Container>() == this).ToList();

    /// <summary>
    /// Every movable inside, at any depth.
    /// </summary>
    public List<IMovable> MovablesRecursive => GetComponentsInChildren<IMovable>().Where(movable => movable != (IMovable)this).ToList();

    /// <summary>
    /// The product parts directly in this container.
    /// </summary>
    public List<ProductPart> Parts => movables.OfType<ProductPart>().ToList();

    public List<ProductPart> parts => Parts;

    /// <summary>
    /// The stats of the products held without a part of their own, such as a poured fluid.
    /// </summary>
    public List<ProductPartStats> virtualProductPartStats = new List<ProductPartStats>();

    /// <summary>
    /// Clicked with a product part in hand, it takes the part on its main spawn point, unless it
    /// is turned down; otherwise it is clicked as a movable.
    /// </summary>
    public override void OnLeftClick()
    {
        if (Player.Me.ActivePart != null && !IsTurnedDown() && MainSpawnPoint != null)
        {
            MainSpawnPoint.OnLeftClick();
            return;
        }
        base.OnLeftClick();
    }

    public List<ProductPart> GetPartsRecursive()
    {
        return MovablesRecursive.OfType<ProductPart>().ToList();
    }

    public List<Container> GetContainersRecursive()
    {
        return MovablesRecursive.OfType<Container>().ToList();
    }
}
