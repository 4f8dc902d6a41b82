/*
 * A stand that hands containers to the player and takes them back.
 */
public class ContainersStand : Clickable
{
    public int containerCount;
    public int capacity;

    public bool CanGiveContainerToPlayer()
    {
        return containerCount > 0;
    }

    public bool CanTakeContainerFromPlayer()
    {
        return containerCount < capacity;
    }
}
