/*
 * A pipette: a container that takes up fluids and gives them out.
 */
using System.Linq;

public class Pipette : Container
{
    public float SingleUseVolume = 1f;
    public float capacity = 1f;

    public bool WouldBeFull => virtualProductPartStats.Sum(stats => stats.quantity) + SingleUseVolume > capacity;
}
