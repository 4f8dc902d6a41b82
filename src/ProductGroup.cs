/*
 * A configured product: its ID, kind and base stats.
 */
using System;

[Serializable]
public class ProductGroup
{
    public int id;
    public ProductType type;
    public ProductStats stats = new ProductStats();
}
