/*
 * Creates an object of a kind by its ID on a spawn point: a product or a container.
 */
namespace ProductsTransformation
{
    public static class ProductTransformator
    {
        public static object CreateObject(ObjectType objectType, int id, SpawnPoint where)
        {
            if (objectType == ObjectType.Container)
            {
                return Game.KitchenServices.ObjectsFactory.CreateContainer(id, where, false, true, false);
            }

            return LanleTix.TemporalSingleton<ProductsManager>.Me.CreateProduct(id, where, false);
        }
    }
}
