/*
 * The magical transformation pool: held objects go onto its fluid surface.
 */
public class MagicalObjectsTransformationController : Clickable
{
    public SpawnPoint FluidSurfaceSpawnPoint;
}
