/*
 * Tells whether a product's kinds include a given kind, and whether it is a product counted in
 * pieces (a solid one).
 */
public static class ProductTypeExtensions
{
    public static bool Is(this ProductType type, ProductType kind)
    {
        return (type & kind) != 0;
    }

    public static bool IsProduct(this ProductType type)
    {
        return type.Is(ProductType.Solid);
    }
}
