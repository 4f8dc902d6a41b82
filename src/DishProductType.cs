/*
 * The kind of product a dish component is, as IconsBank keys its icons.
 */
public enum DishProductType
{
    None,
    Meat,
    Fish,
    Vegetable,
    Fruit,
    Dairy,
    Bakery,
    Sauce
}
