/*
 * The checkout spot: a launch of what is put on it may begin while CanBeginLaunch is set.
 */
public class CheckoutSpawnPoint : SpawnPoint
{
    public bool CanBeginLaunch { get; set; }
}
