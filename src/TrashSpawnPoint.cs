/*
 * The trash bin: what is put in it is thrown away.
 */
public class TrashSpawnPoint : SpawnPoint
{
}
