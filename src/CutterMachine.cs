/*
 * A cutting machine: a held item it can take goes to its input spawn point.
 */
public class CutterMachine : Clickable
{
    public SpawnPoint inputSpawnPoint;

    public bool CanInteractWith(IMovable held, out SpawnPoint spawn)
    {
        spawn = inputSpawnPoint;
        return held != null && spawn != null && SpawnPoint.CheckDestination(held, spawn);
    }
}
