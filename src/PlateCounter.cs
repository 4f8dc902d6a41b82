/*
 * Counts the plates in the kitchen: a plate that is taken away is forgotten, and ClearPlates
 * forgets them all.
 */
using System.Collections.Generic;
using LanleTix;

public class PlateCounter : TemporalSingleton<PlateCounter>
{
    private readonly List<Container> plates = new List<Container>();

    public int Count => plates.Count;

    public void ClearPlates()
    {
        plates.Clear();
    }

    public void ReportDestroy(Container plate)
    {
        plates.Remove(plate);
    }
}
