/*
 * An IconsBank entry for one product type.
 */
using System;

[Serializable]
public class ProductTypeIcon
{
    public DishProductType ProductType;
}
