/*
 * The pizza peel's holder.
 */
namespace Pizza
{
    public class PizzaPeelSpawnPoint : SpawnPoint
    {
    }
}
