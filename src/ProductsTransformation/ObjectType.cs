/*
 * The kinds of objects that products can be turned into.
 */
namespace ProductsTransformation
{
    public enum ObjectType
    {
        Product,
        Container
    }
}
