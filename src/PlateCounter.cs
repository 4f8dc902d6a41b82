/*
 * Counts the plates in the kitchen; ClearPlates forgets them all.
 */
using System.Collections.Generic;
using LanleTix;
using UnityEngine;

public class PlateCounter : TemporalSingleton<PlateCounter>
{
    private readonly List<GameObject> plates = new List<GameObject>();

    public int Count => plates.Count;

    public void ClearPlates()
    {
        plates.Clear();
    }
}
