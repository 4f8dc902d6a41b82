/*
 * A configured product: its ID, kind, base stats, icon and radioactivity. A missing group counts as
 * false.
 */
using System;
using UnityEngine;

[Serializable]
public class ProductGroup
{
    public int id;
    public ProductType type;
    public ProductStats stats = new ProductStats();
    public Sprite icon;
    public int radioactivity;

    public static implicit operator bool(ProductGroup group)
    {
        return group != null;
    }
}
