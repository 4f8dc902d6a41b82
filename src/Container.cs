/*
 * A container that holds movables, such as a plate or a pot: the movables in it are its children
 * in the hierarchy. Cost is what the container is worth.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Container : Movable
{
    [SerializeField]
    private float cost;

    public float Cost => cost;

    /// <summary>
    /// Every movable inside, at any depth.
    /// </summary>
    public List<Movable> MovablesRecursive => GetComponentsInChildren<Movable>().Where(movable => movable != this).ToList();

    /// <summary>
    /// The product parts directly in this container.
    /// </summary>
    public List<ProductPart> Parts => MovablesRecursive.OfType<ProductPart>().Where(part => part.transform.parent == transform).ToList();

    public List<ProductPart> GetPartsRecursive()
    {
        return MovablesRecursive.OfType<ProductPart>().ToList();
    }

    public List<Container> GetContainersRecursive()
    {
        return MovablesRecursive.OfType<Container>().ToList();
    }
}
