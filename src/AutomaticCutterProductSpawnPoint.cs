/*
 * The spot of the automatic cutter where a container's choppable parts go in.
 */
public class AutomaticCutterProductSpawnPoint : SpawnPoint
{
}
