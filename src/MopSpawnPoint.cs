/*
 * The mop's holder.
 */
public class MopSpawnPoint : SpawnPoint
{
}
