/*
 * A configured product: its ID, kind, base stats and the products unlocked together with it.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ProductGroup
{
    public int id;
    public ProductType type;
    public ProductStats stats = new ProductStats();
    public List<int> connectedProducts = new List<int>();
}
