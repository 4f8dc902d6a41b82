/*
 * A place on the rack cart for a cake tray.
 */
public class RackCartSpawnPoint : SpawnPoint
{
}
