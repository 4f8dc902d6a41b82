/*
 * Tells whether a product's kinds include a given kind.
 */
public static class ProductTypeExtensions
{
    public static bool Is(this ProductType type, ProductType kind)
    {
        return (type & kind) != 0;
    }
}
