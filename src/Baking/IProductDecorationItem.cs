/*
 * A decoration on a cake that is a product, known by its product ID.
 */
namespace Baking
{
    public interface IProductDecorationItem
    {
        int ID { get; }
    }
}
