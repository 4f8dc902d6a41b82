/*
 * A holder of the grill skewer; it takes the held skewer when it fits.
 */
public class SkewerSpawnPoint : SpawnPoint
{
    public bool CanInteractWithHeldMovable()
    {
        return Player.Me.ActiveMovable != null && CheckDestination(Player.Me.ActiveMovable, this);
    }
}
