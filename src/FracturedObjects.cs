/*
 * The kitchen's objects that have been broken into pieces and not cleared away.
 */
using System.Collections.Generic;
using UnityEngine;

public class FracturedObjects
{
    private readonly List<GameObject> fracturedObjects = new List<GameObject>();

    public int FracturedObjectsCount
    {
        get
        {
            fracturedObjects.RemoveAll(fractured => fractured == null);
            return fracturedObjects.Count;
        }
    }

    public void Add(GameObject fractured)
    {
        fracturedObjects.Add(fractured);
    }
}
