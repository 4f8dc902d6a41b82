/*
 * A plain spawn point that objects are created on before they go their way.
 */
namespace ProductsTransformation
{
    public class DummySpawnPoint : SpawnPoint
    {
    }
}
