/*
 * A container that holds movables, such as a plate or a pot: the movables in it are its children
 * in the hierarchy, usually held by its own spawn points. It is known by its ID, worth its cost,
 * makes its sound when put down, and may be left out of the game's save.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Container : Movable, IMovableSpawnPointRegisterHandler, ICost
{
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

    public List<ProductPart> GetPartsRecursive()
    {
        return MovablesRecursive.OfType<ProductPart>().ToList();
    }

    public List<Container> GetContainersRecursive()
    {
        return MovablesRecursive.OfType<Container>().ToList();
    }
}
