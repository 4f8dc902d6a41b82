/*
 * The microwave: its spawn point takes what is put inside.
 */
public class MicrowaveStand : Stand
{
    public SpawnPoint MainSpawnPoint;
}
