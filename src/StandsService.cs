/*
 * The kitchen's stands that work and that are broken, and the speed factor of their simulation.
 */
using System.Collections.Generic;

public class StandsService
{
    public List<Stand> WorkingStands { get; } = new List<Stand>();
    public List<Stand> BrokenStands { get; } = new List<Stand>();
    public float simTickTimeMod = 1f;
}
