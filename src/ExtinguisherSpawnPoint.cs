/*
 * The extinguisher's holder.
 */
public class ExtinguisherSpawnPoint : SpawnPoint
{
}
