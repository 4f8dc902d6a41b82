/*
 * The pizza sauce machine: product parts go into the bemar on its spawn point.
 */
namespace Pizza
{
    public class PizzaSauceMachine : Clickable
    {
        public SpawnPoint BemarSpawnPoint;

        public bool CanTransferProductPart(ProductPart part)
        {
            return part != null && BemarSpawnPoint != null && BemarSpawnPoint.spawn != null;
        }
    }
}
