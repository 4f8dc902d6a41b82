/*
 * The spatula: it carries one movable at its spawn point.
 */
public class SpatulaController : MovableTool
{
    public SpawnPoint MainSpawnPoint;
}
